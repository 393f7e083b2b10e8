namespace Crawler
{
    /// <summary>
    /// A classification rule (a row of crawler_rules); a multi-rule holds its parts.
    /// </summary>
    public class Rule
    {
        /// <summary>
        /// The values stored in TypeOfRule, in the order of TypeOfRule and the pages' radio lists.
        /// </summary>
        public enum Rule_Types { existence, specificValue, cardinality, range, keyword }

        private RulesCollection _Parts = new RulesCollection();

        public int RuleID { get; set; }
        public string Name { get; set; } = "";
        public string Facet { get; set; } = "";
        public string Path { get; set; } = "";
        public string Operator { get; set; } = "";
        public string Value1 { get; set; } = "";
        public string Value2 { get; set; } = "";
        public int TypeOfRule { get; set; }
        public bool Multiple { get; set; }
        public int MultiIdentifier { get; set; }
        public bool Active { get; set; }
        public double Weight { get; set; }

        /// <summary>
        /// Rows of [ClassID, HowItAffects] (1 positive, 0 negative).
        /// </summary>
        public int[,] ClassMapping { get; set; }

        public void AddRule(Rule r) { _Parts.Add(r); }

        public int Count { get { return _Parts.Count; } }

        public Rule this[int index] { get { return _Parts[index]; } }
    }
}
