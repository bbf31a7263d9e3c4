namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.Security.Principal;

    /// <summary>
    ///     Represents the who initiated the request (Login user mode)
    /// </summary>
    [Serializable]
    public sealed class UserId : IEquatable<UserId>, ICloneable
    {
        #region Fields

        /// <summary>
        /// This is our object that identifies the user from Windows.
        /// </summary>
        private readonly WindowsIdentity _user;

        /// <summary>
        /// We cache the impersonation context so we can undo it later on in the Undo method.
        /// </summary>
        private WindowsImpersonationContext _previousContext;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="UserId"/> class.
        /// </summary>
        /// <param name="user">
        /// The user.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="user"/> is null.
        /// </exception>
        public UserId(WindowsIdentity user)
        {
            // A null identity makes the constructor throw, so _user is non-null in every
            // constructed instance.
            _user = user;
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }   
        }

        /// <summary>
        /// Finaliser that reverts a pending impersonation.
        /// </summary>
        ~UserId()
        {
            // Reverts an impersonation still active when the object is collected; Undo does
            // nothing otherwise.
            if (IsImpersonating)
            {
                Undo();
            }
        }

        /// <summary>
        /// This begins impersonation as the user this object identifies. The thread
        /// continues to run as the user this object represents until <see cref="Undo"/> is called.
        /// </summary>
        /// <returns>
        ///  Returns true if this call transitions from not impersonating to impersonating.
        /// </returns>
        public bool Impersonate()
        {
            var retVal = false;

            lock (this)
            {
                // Every exception is swallowed. On failure the method returns false and the thread
                // keeps running as its current identity.
                try
                {
                    // Only the transition from not impersonating to impersonating does anything. A
                    // second call while active returns false and doesn't stack contexts.
                    if (_user != null && _previousContext == null)
                    {
                        // The returned context is what Undo reverts, so it must be kept until
                        // then.
                        _previousContext = _user.Impersonate();
                        retVal = true;
                    }
                }
                catch (InvalidOperationException)
                {

                    //// We don't do anything here. If impersonating does not work,
                    //// then the current user is used.
                }
                catch (System.Security.SecurityException)
                {

                    //// We don't do anything here. If impersonating does not work,
                    //// then the current user is used.
                }
                catch (Exception)
                {

                    //// We don't do anything here. If impersonating does not work,
                    //// then the current user is used.
                }
            }

            return retVal;
        }

        /// <summary>
        /// This makes the thread revert back to the permission it had before the
        /// impersonation call. Note that calling this function more than once is OK.
        /// </summary>
        public void Undo()
        {
            lock (this)
            {
                // Repeated calls are harmless: after the first, _previousContext is null.
                if (_previousContext != null)
                {
                    _previousContext.Undo();

                    // Clearing it lets a later Impersonate call start a new impersonation.
                    _previousContext = null;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether is impersonating.
        /// </summary>
        public bool IsImpersonating
        {
            get
            {
                return (_previousContext != null);
            }
        }

        /// <summary>
        /// Gets the DomainName.
        /// </summary>
        public string DomainName
        {
            get
            {
                var splitter = FullLogOnName.Split('\\');
                return splitter[0];
            }
        }

        /// <summary>
        /// Gets the LogOnName.
        /// </summary>
        public string LogOnName
        {
            get
            {
                var splitter = FullLogOnName.Split('\\');
                // Index 1 exists only when the name holds a backslash; otherwise this throws
                // IndexOutOfRangeException. With more backslashes only the second segment is
                // returned.
                return splitter[1];
            }
        }

        /// <summary>
        /// Gets the FullLogOnName.
        /// </summary>
        public string FullLogOnName
        {
            get
            {
                return _user.Name;
            }
        }

        /// <summary>
        /// Operator overload for equals.
        /// </summary>
        /// <param name="firstUserId">
        /// Operand 1.
        /// </param>
        /// <param name="secondUserId">
        /// Operand 2.
        /// </param>
        /// <returns>
        /// true if it equals.
        /// </returns>
        public static bool operator ==(UserId firstUserId, UserId secondUserId)
        {
            if (Object.ReferenceEquals(firstUserId, secondUserId))
            {
                return true;
            }

            if (Object.ReferenceEquals(firstUserId, null) || Object.ReferenceEquals(secondUserId, null))
            {
                return false;
            }

            // Equality is by FullLogOnName using ordinal, case-sensitive string comparison. Two
            // instances wrapping different identities with the same name are equal.
            return firstUserId.FullLogOnName == secondUserId.FullLogOnName;
        }

        /// <summary>
        /// Negated version of equality.
        /// </summary>
        /// <param name="firstUserId">
        /// Operand 1.
        /// </param>
        /// <param name="secondUserId">
        /// Operand 2.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        public static bool operator !=(UserId firstUserId, UserId secondUserId)
        {
            return !(firstUserId == secondUserId);
        }

        /// <summary>
        /// Overwrites default implimentation to provides value equality.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        public override bool Equals(Object obj)
        {
            UserId user = obj as UserId;
            // This null test uses the overloaded operator, which handles null through
            // ReferenceEquals before reading FullLogOnName.
            if (user == null)
            {
                return false;
            }
            
            return this == user;
        }

        /// <summary>
        /// Hash code based on the full log on name, consistent with equality.
        /// </summary>
        /// <returns>
        /// The hash code.
        /// </returns>
        public override int GetHashCode()
        {
            var name = FullLogOnName;
            // Hashes the same name that equality compares, so equal instances hash alike.
            return name == null ? 0 : name.GetHashCode();
        }

        /// <summary>
        /// Returns the string that represents the UserId.
        /// </summary>
        /// <returns>
        /// The User id.
        /// </returns>
        public override string ToString()
        {
            return _user.Name;
        }

        /// <summary>
        /// The equals.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        public bool Equals(UserId other)
        {
            return this == other;
        }

        #region Cloning

        public object Clone()
        {
            // The clone wraps a new WindowsIdentity built from the same token and starts with no
            // impersonation active, whatever the state of this instance.
            var clonedUserId = new WindowsIdentity(_user.Token);
            return new UserId(clonedUserId);
        }

        #endregion
    }
}
