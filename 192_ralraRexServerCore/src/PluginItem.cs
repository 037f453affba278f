using System;

namespace ralraRex.Server.Core
{
    /// <summary>
    /// A plug-in of the user's profile (config.xml, item of type PL): its name, its tag, which
    /// keys it in the profile, and the type that implements it. Serializable, as the profile is
    /// handed to the client.
    /// </summary>
    [Serializable]
    public class PluginItem
    {
        public string Name { get; set; }

        public string Tag { get; set; }

        public string Type { get; set; }
    }
}
