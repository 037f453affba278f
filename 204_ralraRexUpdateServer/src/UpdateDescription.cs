/*
 * Serializable result of an update check. It keeps the diff and caller-supplied change text, plus
 * a short listing of the version and each patch that is built once in the constructor.
 */
using System;
using System.Text;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class UpdateDescription
    {
        private readonly VersionFileDiff _diff;
        private readonly string _description;
        private readonly string _changes;

        public UpdateDescription(VersionFileDiff diff, string changes)
        {
            _diff = diff;
            _description = GetDescription(diff);
            _changes = changes;
        }

        /// <summary>
        /// When nothing is found, returns a fixed message. Otherwise writes one line per item, the
        /// version first, then the patches in array order. A null Patches array would throw here.
        /// </summary>
        private string GetDescription(VersionFileDiff diff)
        {
            if (diff.Version == null && diff.Patches.Length == 0)
                return "Обновлений не найдено";

            var builder = new StringBuilder();
            if (diff.Version != null)
                builder.AppendLine(string.Format("Обновление [{0}]", diff.Version.VersionNumber));

            foreach (var patch in diff.Patches)
                builder.AppendLine(string.Format("Исправление [{0}]", patch.VersionNumber));

            return builder.ToString();
        }

        public VersionFileDiff Diff { get { return _diff; } }
        public string Description { get { return _description; } }
        public string Changes { get { return _changes; } }
        /// <summary>
        /// Repeats GetDescription's emptiness test against the stored diff, so it agrees with the
        /// fixed "nothing found" message.
        /// </summary>
        public bool IsEmpty
        {
            get { return _diff.Version == null && _diff.Patches.Length == 0; }
        }

        public override string ToString()
        {
            return _description;
        }
    }
}
