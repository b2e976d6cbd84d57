namespace Jalberel.Bsap.Parser
{
    /// <summary>
    /// One named field of a message: its raw bytes as logged, the value shown for them and an
    /// optional help text.
    /// </summary>
    public class MessageField
    {
        private string rawValue;
        public string RawValue { get { return rawValue; } }

        private string name;
        public string Name { get { return name; } }

        private string value;
        public string Value { get { return value; } }

        private string help;
        public string Help { get { return help; } }

        public MessageField(string rawValue, string name) : this(rawValue, name, null, null)
        {
        }

        public MessageField(string rawValue, string name, string value) : this(rawValue, name, value, null)
        {
        }

        public MessageField(string rawValue, string name, string value, string help)
        {
            this.rawValue = rawValue;
            this.name = name;
            // Without a value of its own the field shows its raw bytes.
            this.value = value ?? rawValue;
            this.help = help ?? "";
        }
    }
}
