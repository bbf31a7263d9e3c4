using System;

using BrimerelFisher.Foundation.Configuration;
using BrimerelFisher.Foundation.Utilities;


namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// Represents a program to launch on the server.
    /// </summary>
    [Serializable]
    public class Program : ICloneable
    {
        private string _commandLine;

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>
        public Program()
            : this(string.Empty, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Program"/> class.
        /// </summary>
        public Program(string commandLine, bool runSynchronously)
        {
            // Stored directly, bypassing the Validation.CheckNull call in the CommandLine setter.
            _commandLine = commandLine;
            RunSynchronously = runSynchronously;
        }

        /// <summary>
        /// Gets or sets the name of the program to launch.
        /// </summary>
        public string CommandLine
        {
            get { return _commandLine; }
            set
            {
                Validation.CheckNull(value);
                _commandLine = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the program is to run synchronously.
        /// </summary>
        public bool RunSynchronously { get; set; }

        /// <summary>
        /// Creates a clone a <see cref="Program"/>
        /// </summary>
        /// <returns>
        /// A clone of the instance.
        /// </returns>
        public object Clone()
        {
            // A shallow copy is enough: the only fields are a string, which is immutable, and a
            // bool.
            return MemberwiseClone();
        }
    }
}
