/*
 * Data holder for one query: its author, date, match rating and target, explanation, an integer
 * QParam, the query it refines and a UseCase. Properties are plain getters and setters without
 * checks.
 */
using System;

namespace ClassComponents
{
	/// <summary>
	/// Summary description for Query.
	/// </summary>
	public class Query
	{
        private string author;
        /// <summary>
        /// Defaults to DateTime.MinValue until set.
        /// </summary>
        private DateTime date;
        private double matchRating;
        private string matchTarget;
        private string explanation;
        /// <summary>
        /// Points to an earlier Query, so refinements form a chain that ends where this reference
        /// is null.
        /// </summary>
        private Query refineOfQuery;
        private int qParam;
        /// <summary>
        /// Despite the name, this holds a UseCase object reference rather than a numeric id, and it
        /// is null until set.
        /// </summary>
        private UseCase usecaseID;

        public Query()
        {
        }

        public string Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }

        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }

        }

        public double MatchRating
        {
            get
            {
                return matchRating;
            }
            set
            {
                matchRating = value;
            }

        }

        public string MatchTarget
        {
            get
            {
                return matchTarget;
            }
            set
            {
                matchTarget = value;
            }

        }

        public string Explanation
        {
            get
            {
                return explanation;
            }
            set
            {
                explanation = value;
            }

        }

        public Query RefineOfQuery
        {
            get
            {
                return refineOfQuery;
            }
            set
            {
                refineOfQuery = value;
            }

        }

        public int QParam
        {
            get
            {
                return qParam;
            }
            set
            {
                qParam = value;
            }

        }

        public UseCase UsecaseID
        {
            get
            {
                return usecaseID;
            }
            set
            {
                usecaseID = value;
            }

        }

	}
}
