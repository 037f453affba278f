/*
 * Turns file or directory paths named "<kind>_<version>" into objects holding the path, a parsed
 * VersionedPathType and a VersionNumber2. CreateFrom picks the name part of the path and the
 * private constructor parses it. ConvertAny does this for a batch, dropping paths that fail with
 * ArgumentException and sorting the rest. Order uses version then kind, while equality and hashing
 * use only the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ralraRex.Hosts
{
    [Serializable]
    public class VersionedPath : IComparable<VersionedPath>
    {
        readonly string _path;
        readonly VersionNumber2 _version;
        readonly VersionedPathType _type;

        protected bool Equals(VersionedPath other)
        {
            return string.Equals(_path, other._path);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return _path.GetHashCode();
            }
        }

        public VersionedPathType Type
        {
            get { return _type; }
        }

        public VersionNumber2 Version
        {
            get { return _version; }
        }

        public string Path
        {
            get { return _path; }
        }

        private VersionedPath(string path, string fileName)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path");
            _path = path;
            if(string.IsNullOrEmpty(fileName))
                throw new ArgumentException("fileName");
            // A count of 2 splits only at the first underscore, so "Patch_1_2" gives "Patch" and
            // "1_2".
            var parts = fileName.Split(new[]{'_'}, 2);
            if(parts.Length != 2)
                throw new ArgumentException("fileName");
            // Matches the enum name ignoring case; an unknown name throws ArgumentException, which
            // ConvertAny skips.
            _type = (VersionedPathType)Enum.Parse(typeof (VersionedPathType), parts[0], true);
            _version = new VersionNumber2(parts[1]);
        }

        public static VersionedPath CreateFrom(string path, VersionedPathEntry entryType)
        {
            string fileName;
            switch (entryType)
            {
                case VersionedPathEntry.File:
                    // Files drop their extension, so "C:\db\Patch_1.2.sql" yields "Patch_1.2".
                    fileName = System.IO.Path.GetFileNameWithoutExtension(path);
                    break;
                case VersionedPathEntry.Dir:
                    // Directories keep the whole last segment; a path ending in a separator gives
                    // an empty name, so the constructor throws.
                    fileName = System.IO.Path.GetFileName(path);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("entryType");
            }
            return new VersionedPath(path, fileName);
        }

        public static VersionedPath[] ConvertAny(string[] paths, VersionedPathEntry entryType)
        {
            List<VersionedPath> data = new List<VersionedPath>();
            foreach (var  path in paths)
            {
                // Only ArgumentException is swallowed; other exceptions from parsing leave the
                // loop.
                try
                {
                    data.Add(CreateFrom(path, entryType));
                }
                catch (ArgumentException)
                {
                }
            }
            data.Sort();
            return data.ToArray();
        }

        #region IComparable implementation 
        public int CompareTo(VersionedPath other)
        {
            // Different paths with equal version and kind compare as 0 yet are not Equal, so their
            // relative order after sorting is unspecified.
            var result = Version.CompareTo(other.Version);
            return result != 0 ? result : Type.CompareTo(other.Type);
        }
        #endregion

        #region Overrides to satisfy FxCop
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Needs an exact type match, so a subclass instance never equals a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((VersionedPath)obj);
        }
        #endregion
    }
}
