using System.IO;

namespace Jalberel.Bsap.Parser.Properties
{
    /// <summary>
    /// The resources shipped inside the parser assembly.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The message type table as XML text.
        /// </summary>
        internal static string MessageTypes
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Jalberel.Bsap.Parser.Properties.MessageTypes.xml"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
