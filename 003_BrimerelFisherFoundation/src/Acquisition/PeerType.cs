/*
 * Wraps one GUID drawn from a fixed table of ten known peer kinds, each paired with a friendly
 * name. The static properties build a new instance from that table by index. The two GetPeerType
 * methods look up an instance by name or by GUID and return null when nothing matches. Equality
 * and hashing compare only the wrapped GUID, and the table is filled once, in the static
 * constructor, from two parallel arrays.
 */
namespace BrimerelFisher.Foundation.Acquisition
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    /// <summary>
    /// The global magic definitions for peer types.
    /// </summary>
    [Serializable]
    public class PeerType
    {
        #region default peer types
        public static PeerType MsDevice
        {
            get
            {
                // Each of these getters returns a fresh instance; MsDevice, for example, reads
                // index 0 of the GUID array. Compare results with == or Equals, because two reads
                // never give the same reference.
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForMsDevice]);
            }
        }

        public static PeerType LcDevice
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForLcDevice]);
            }
        }

        public static PeerType GcDevice
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForGcDevice]);
            }
        }
       
        public static PeerType AsDevice
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForAsDevice]);
            }
        }
  
        public static PeerType DetectorDevice
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForDetector]);
            }
        }
 
        public static PeerType OtherDevice
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForOtherDevice]);
            }
        }

        public static PeerType AllDevices
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForAllDevice]);
            }
        }

        public static PeerType Applications
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForApplications]);
            }
        }

        public static PeerType All
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForAll]);
            }
        }

        public static PeerType AcquisitionService
        {
            get
            {
                return new PeerType(DefaultPeerNamesInGuid[UniqueIdForAcquisitionService]);
            }
        }
        #endregion

        /// <summary>
        /// The GUID in its default hyphenated form; VIExtensionMessage writes this text as the
        /// originator type.
        /// </summary>
        public string StringRepresentation
        {
            get { return _current.ToString(); }
        }

        public string FriendlyName
        {
            get
            {
                // A GUID outside the table, such as one passed to the public constructor, has no
                // friendly name and yields an empty string.
                if (!DefaultTypes.ContainsKey(_current))
                {
                    return string.Empty;
                }

                return DefaultTypes[_current];
            }
        }
        
        #region ctor
        /// <summary>
        /// Leaves the GUID at Guid.Empty without mapping it to OtherDevice, so such an instance has
        /// an empty FriendlyName and does not equal OtherDevice.
        /// </summary>
        public PeerType()
        {
        }
        public PeerType(Guid name)
        {
            // Guid.Empty is replaced by OtherDevice's GUID. Reading OtherDevice calls this
            // constructor again with a non-empty GUID, so the call does not recurse. Any other
            // GUID is kept even when it is not in the table.
            _current = (name == Guid.Empty) ? OtherDevice._current : name;
        }
        #endregion

        #region == and equals
        public static bool operator ==(PeerType x, PeerType y)
        {
            // Two null operands are equal and a null left operand against an instance is not. A
            // non-null left operand defers to Equals, which returns false for a null right
            // operand.
            if (ReferenceEquals(x, null))
            {
                return ReferenceEquals(y, null);
            }

            return x.Equals(y);
        }

        public static bool operator !=(PeerType x, PeerType y)
        {
            return !(x == y);
        }

        public override int GetHashCode()
        {
            return _current.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as PeerType;
            // True only when the other object is a PeerType with the same GUID, which keeps this
            // consistent with GetHashCode.
            return !ReferenceEquals(other, null) && 0 == _current.CompareTo(other._current);
        }

        #endregion

        #region IsPeerTypeDefined
        /// <summary>
        /// Gets the peer type with the given friendly name.
        /// </summary>
        /// <param name="friendlyName">
        /// One of the default peer type names.
        /// </param>
        /// <returns>
        /// The peer type, or null if there is no match.
        /// </returns>
        public static PeerType GetPeerType(string friendlyName)
        {
            // Matching is ordinal and case-sensitive: "LcDevice" returns the instance for index 1,
            // while "lcdevice" or an empty name returns null.
            if (!string.IsNullOrEmpty(friendlyName) && DefaultPeerNames.Contains(friendlyName))
            {
                return DefaultTypes.Where(map => 0 == string.CompareOrdinal(map.Value, friendlyName))
                    .Select(map => new PeerType(map.Key)).FirstOrDefault();
            }

            return null;
        }

        public static PeerType GetPeerType(Guid peerTypeInGuid)
        {
            PeerType peerType = null;

            // Unlike the constructor, this gives null for Guid.Empty and for unknown GUIDs, not
            // OtherDevice or an unlisted instance.
            if (peerTypeInGuid != Guid.Empty && DefaultPeerNamesInGuid.Contains(peerTypeInGuid))
            {
                peerType = new PeerType(peerTypeInGuid);
            }

            return peerType;
        }
        #endregion

        #region startup definitions
        /// <summary>
        /// These indexes address both parallel arrays below, so each constant, name and GUID must
        /// keep the same position.
        /// </summary>
        private const int UniqueIdForMsDevice = 0;
        private const int UniqueIdForLcDevice = 1;
        private const int UniqueIdForGcDevice = 2;
        private const int UniqueIdForAsDevice = 3;
        private const int UniqueIdForDetector = 4;
        private const int UniqueIdForOtherDevice = 5;
        private const int UniqueIdForAllDevice = 6;
        private const int UniqueIdForApplications = 7;
        private const int UniqueIdForAll = 8;
        private const int UniqueIdForAcquisitionService = 9;

        private static readonly string[] DefaultPeerNames = { "MsDevice", "LcDevice", "GcDevice", 
                                                              "AsDevice", "DetectorDevice", "OtherDevice", 
                                                              "AllDevices", "Applications", "All", 
                                                              "AcquisitionService" };
        private static readonly Guid[] DefaultPeerNamesInGuid = { new Guid("69DE6517-F6DD-4874-B426-18099F33A2C1"),
                                                                  new Guid("8D5AF28E-79C8-4e8c-BD5C-E4A43AE8416B"),
                                                                  new Guid("9AD54CE1-4040-46c3-B529-888199D97A63"),
                                                                  new Guid("69266584-390D-4c86-B2A4-7F6C736FA4CF"),
                                                                  new Guid("D319B014-F837-4d0f-BB4B-EACA5B9A63C8"),
                                                                  new Guid("20F2D1B3-82CE-4941-AE76-159888AF0236"),
                                                                  new Guid("FF651576-6EEB-4937-9BB0-79D3FF82FBB9"),
                                                                  new Guid("94C6D887-33D5-465a-88A6-C7F00EB925DF"),
                                                                  new Guid("237291A5-9D92-4e2e-B2AE-A0DC4A4B610A"),
                                                                  new Guid("371F7217-90F9-4bf1-87AC-42FA15A9F9E8")
                                                                };

        private static readonly Dictionary<Guid, string> DefaultTypes;
        private readonly Guid _current;
        #endregion

        static PeerType()
        {
            // Field initializers run before this body, so both arrays are already filled. The loop
            // follows the name array's length, and Dictionary.Add throws on a repeated GUID, which
            // would make the type fail to initialize.
            DefaultTypes = new Dictionary<Guid, string>();
            for (int i = 0; i < DefaultPeerNames.Length; i++)
            {
                DefaultTypes.Add(DefaultPeerNamesInGuid[i], DefaultPeerNames[i]);
            }
        }
    }
}
