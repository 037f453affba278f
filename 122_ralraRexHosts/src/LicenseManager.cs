/*
 * Reports whether the first *.lic file in the program folder contains one specific Module element.
 * A single instance is built in the static constructor. The answer is cached after the first call,
 * so the folder is read at most once. With no *.lic file the answer is false.
 */
using System.IO;
using System.Linq;

namespace ralraRex.Hosts
{
    internal class LicenseManager
    {
        private LicenseManager()
        {
        }

        /// <summary>
        /// null means the license files have not been checked yet.
        /// </summary>
        private bool? isGardeliaLic;

        public bool IsGardeliaLic()
        {
            if (isGardeliaLic == null)
                {
                    string[] licFiles = Directory.GetFiles(DirUtils.LocalDir, "*.lic");
                    isGardeliaLic = false;
                    if (licFiles.Any())
                    {
                        using(var fileReader = new StreamReader(licFiles.First()))
                        {
                            var content = fileReader.ReadToEnd();
                            // This is a plain substring test on the raw file text.
                            isGardeliaLic = content.Contains("<Module>Gardelia</Module>");
                        }
                        
                    }
                }
            return isGardeliaLic.Value;
        }

        public static LicenseManager Instance { get; private set; }
        static LicenseManager()
        {
            Instance = new LicenseManager();
        }
    }
}
