using System;
using System.Collections.Generic;

#pragma warning disable
namespace BestHTTP.Caching
{
    /// <summary>
    /// Comparer class to be able to use Uri-s as a key in a Dictionary or HashSet.
    /// </summary>
    public sealed class UriComparer : IEqualityComparer<Uri>
    {
        /// <summary>
        /// Returns true if the contens of the two Uri are the same.
        /// </summary>
        public bool Equals(Uri x, Uri y)
        {
            // Only these parts are compared, so the fragment and user info are ignored. The
            // comparison is ordinal, so letter case in the path or query counts.
            return Uri.Compare(x, y,
                               UriComponents.Query |
                               UriComponents.Scheme |
                               UriComponents.Host |
                               UriComponents.Port |
                               UriComponents.Path,
                               UriFormat.SafeUnescaped,
                               StringComparison.Ordinal) == 0;
        }

        /// <summary>
        /// Creates a hashcode from the input Uri.
        /// </summary>
        public int GetHashCode(Uri obj)
        {
            // Callers need equal addresses to produce equal hash codes for keyed lookups to work.
            return obj.ToString().GetHashCode();
        }
    }
}
#pragma warning restore
