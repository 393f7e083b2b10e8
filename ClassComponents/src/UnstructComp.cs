/*
 * Holds six string fields describing a use case, namely its name, actors, precis, problem
 * statement, assumptions and an Other field, and each property reads or writes its backing field
 * with no checks.
 */
namespace ClassComponents
{
    public class UnstructComp
    {
        private string useCaseName;

        public string UseCaseName
        {
            get { return useCaseName; }
            set { useCaseName = value; }
        }

        private string actors;

        public string Actors
        {
            get { return actors; }
            set { actors = value; }
        }

        private string precis;

        public string Precis
        {
            get { return precis; }
            set { precis = value; }
        }

        private string problemStmt;

        public string ProblemStmt
        {
            get { return problemStmt; }
            set { problemStmt = value; }
        }

        private string assumptions;

        public string Assumptions
        {
            get { return assumptions; }
            set { assumptions = value; }
        }

        /// <summary>
        /// Like every field here it starts as null, so callers must handle values that were never
        /// set.
        /// </summary>
        private string other;

        public string Other
        {
            get { return other; }
            set { other = value; }
        }
    }
}
