/*
 * Mutable record of eight fields, seven strings and one integer threshold, where every property
 * reads or writes its backing field directly with no checks.
 */
namespace ClassComponents
{
    public class MFC
    {
        private string measure;

        public string Measure
        {
            get { return measure; }
            set { measure = value; }
        }

        private string level;

        public string Level
        {
            get { return level; }
            set { level = value; }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// Defaults to 0 while the string fields start as null until set.
        /// </summary>
        private int complThreshold;

        public int ComplThreshold
        {
            get { return complThreshold; }
            set { complThreshold = value; }
        }

        private string scale;

        public string Scale
        {
            get { return scale; }
            set { scale = value; }
        }
        /// <summary>
        /// OperatorType and Test are stored as free text, and nothing here restricts their values.
        /// </summary>
        private string operatorType;

        public string OperatorType
        {
            get { return operatorType; }
            set { operatorType = value; }
        }

        private string test;

        public string Test
        {
            get { return test; }
            set { test = value; }
        }
        private string context;

        public string Context
        {
            get { return context; }
            set { context = value; }
        }
    }
}
