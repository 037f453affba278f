/*
 * Builds a plain-text change log for a version diff. For the full version, if there is one, and
 * then for each patch, it reads patch.txt from the matching folder under the updates directory and
 * joins the resulting sections.
 */
using System.IO;
using System.Text;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
    public class ChangesStore
    {
        private const string ChangesFileName = "patch.txt";
        private readonly string _updatesDir;

        public ChangesStore(string updatesDir)
        {
            _updatesDir = updatesDir;
        }

        /// <summary>
        /// Sections come out in a fixed order: the version first, then the patches in array order.
        /// Each section gets an extra blank line from AppendLine. With no version and no patches
        /// the result is an empty string.
        /// </summary>
        public string Get(VersionFileDiff diff)
        {
            var builder = new StringBuilder();
            if (diff.Version != null)
                builder.AppendLine(Get(diff.Version.VersionNumber, VersionedPathType.Version));

            foreach (var patch in diff.Patches)
                builder.AppendLine(Get(patch.VersionNumber, VersionedPathType.Patch));
            
            return builder.ToString();
        }

        private string Get(VersionNumber2 version, VersionedPathType type)
        {
            var builder = new StringBuilder(string.Format("{0} {1}",
                type == VersionedPathType.Patch ? "Исправление" : "Обновление",
                version));
            builder.AppendLine();
            builder.AppendLine("-------------------------------------------");
            // The folder name is the enum member name, an underscore, then the version's string
            // form, e.g. Patch_<version>, combined under the updates directory.
            var dirname = string.Format("{0}_{1}", type, version);
            var dir = Path.Combine(_updatesDir, dirname);
            var changesFile = Path.Combine(dir, ChangesFileName);
            var text = string.Empty;
            if (File.Exists(changesFile))
            {
                using (var reader = new StreamReader(changesFile, Encoding.GetEncoding(1251)))
                {
                    text = reader.ReadToEnd();
                }
            }
            // A missing file and an empty file both end up with the same placeholder text.
            if (string.IsNullOrEmpty(text))
                text = "<Нет описания>";
            builder.AppendLine(text);
            return builder.ToString();
        }
    }
}
