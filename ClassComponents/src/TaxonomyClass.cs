/*
 * Data record for one taxonomy class with an ID, a name, notes and two double bounds, MinScore and
 * MaxScore.
 */
namespace ClassComponents
{
    public class TaxonomyClass
    {
        private int _ClassID;

        private string _Class;
        
        private string _Notes;

        /// <summary>
        /// Nothing enforces MinScore &lt;= MaxScore, and both start at 0.0 after the empty
        /// constructor.
        /// </summary>
        private double _MinScore;

        private double _MaxScore;

        public TaxonomyClass()
        {
        }

        public int ClassID
        {
            get { return this._ClassID; }
            set { this._ClassID = value; }
        }

        public string Class
        {
            get { return this._Class; }
            set { this._Class = value; }
        }

        public string Notes
        {
            get { return this._Notes; }
            set { this._Notes = value; }
        }

        public double MinScore
        {
            get { return this._MinScore; }
            set { this._MinScore = value; }
        }

        public double MaxScore
        {
            get { return this._MaxScore; }
            set { this._MaxScore = value; }
        }
    }
}
