/*
 * Identifies a resource holder as an optional lower-cased request key plus the referring
 * GameObject, with equality by both values.
 */
using UnityEngine;

namespace PrideRen.ResourceSystem {
    public class ReferenceInfo {
        public ReferenceInfo( GameObject referrer ) {
            RequestKey = null;
            Referrer = referrer;
        }

        public ReferenceInfo( string requestKey, GameObject referrer ) {
            // Lower-casing makes keys that differ only in case compare equal; a null key throws
            // here, so use the referrer-only constructor when there is no key.
            RequestKey = requestKey.ToLower();
            Referrer = referrer;
        }

        public string RequestKey { get; private set; }
        public GameObject Referrer { get; private set; }

        public override bool Equals( object obj ) {
            ReferenceInfo other = obj as ReferenceInfo;
            if ( other == null ) {
                return false;
            }

            return RequestKey == other.RequestKey && Referrer == other.Referrer;
        }
    }
}
