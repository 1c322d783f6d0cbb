namespace Renraro.Connector.Solnevik
{
    public static class RenraroExpressionUtil
    {
        // '@', builtInOutputPrefix: a shortcut used in config to give access to build-in output facilities like ChannelName() in the .NET Connector
        static string builtInOutputPrefix = "@"; 
        // '@ChannelName()', builtInOutputPostfix: a shortcut used in config to give access to build-in output facilities like ChannelName() in the .NET Connector
        static string builtInOutputPostfix = "()";


        static char literalPreAndPostfix = '\'';

        public static bool IsTaggedUpAsFixedExpression(string candidateFrom)
        {
            return candidateFrom.StartsWith(builtInOutputPrefix) && candidateFrom.EndsWith(builtInOutputPostfix);
        }

        /// <summary>
        /// Convert string to enum with handling of conversion errors (returns FixedFrom.Unknown)
        /// </summary>
        /// <param name="fixedFromCandidate"></param>
        /// <returns>Returns FixedFrom.Unknown for erroneous convertions</returns>
        public static FixedFrom GetFixedFrom(string fixedFromCandidate)
        {
            // If we have '@ChannelName()' then convert it into the connectors fixed format 'ChannelName'
            if (IsTaggedUpAsFixedExpression(fixedFromCandidate))
                fixedFromCandidate = fixedFromCandidate.Substring(builtInOutputPrefix.Length, fixedFromCandidate.Length - builtInOutputPrefix.Length - builtInOutputPostfix.Length);

            // Example: "@ChannelName()" (14 chars) becomes Substring(1, 14-1-2) = "ChannelName"
            // before conversion.
            return Util.ToEnum<FixedFrom>(fixedFromCandidate);
        }


        public static bool IsLiteral(string candidateFrom)
        {
            // Needs at least two characters, so "'" alone is not a literal, but "''" is.
            return candidateFrom.Length >= 2 && candidateFrom[0] == literalPreAndPostfix && candidateFrom[candidateFrom.Length-1] == literalPreAndPostfix;
        }

        public static bool IsAttribute(string candidateFrom)
        {
            // A single "@" is not an attribute.
            return !IsTaggedUpAsFixedExpression(candidateFrom) && (candidateFrom.Length >= 2 && candidateFrom[0] == '@');
        }

        public static bool IsFixedExpression(string candidateFrom)
        {
            return GetFixedFrom(candidateFrom) != FixedFrom.None;
        }

        public static bool IsXPathExpression(string candidateFrom)
        {
            // Attributes such as "@id" are not excluded here, so they count as XPath expressions.
            return !IsLiteral(candidateFrom) && !IsFixedExpression(candidateFrom);
        }

        public static bool IsFeatureName(string candidateFrom)
        {
            // Unlike IsXPathExpression, this does not call GetFixedFrom, so it only rejects the
            // tagged @Name() form.
            return candidateFrom.Length >= 1 && !IsLiteral(candidateFrom) && !IsAttribute(candidateFrom) && !IsTaggedUpAsFixedExpression(candidateFrom);
        }
    }
}
