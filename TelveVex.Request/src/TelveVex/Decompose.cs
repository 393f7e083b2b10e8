using System;
using System.Data.SqlClient;
using System.Collections;
using ClassComponents;
using WordsMatching;
using System.Web;

namespace TelveVex
{	
	/// <summary>
	/// Summary description for RequirementCluster.
	/// </summary>
	public class RequirementCluster
	{
		private ArrayList members = new ArrayList();

		public RequirementCluster()
		{
		}

		public void Add(GenericReqComp req)
		{
			members.Add(req);
		}
		
		public ArrayList Members
		{
			get{ return members;}
			set{ members = value;}
		}

		/// <summary>
		/// Equals is overridden without GetHashCode, so hashed collections will not treat equal
		/// clusters as the same key.
		/// </summary>
		public override bool Equals(object compObject)
		{
			if (compObject == null || this.GetType() != compObject.GetType())
				return false;
			RequirementCluster obj2 = (RequirementCluster)compObject;

			if (! (this.Members.Count == obj2.Members.Count)) 
				return false;
			// Because only counts and containment are checked, duplicate members can make unequal
			// multisets compare as equal.
			foreach (GenericReqComp req in members) {
				if (obj2.Members.Contains(req) == false) 
					return false;
			}
			return true;
		}

	}//End RequirementCluster

	/// <summary>
	/// This class takes an ArrayList of FunctReqComp objects, pairs them up and
	/// scores each pair by the similarity of the requirement descriptions.
	/// 
	/// Flow of Calls:
	///		DecomposeSystemRequest("..")
	///		PairUpRequirements()
	///		RemoveDuplicatePairs()
	///		Decompose()
	///		ScorePairsByReqDescription()
	/// </summary>
	public class DecomposeSystemRequest
	{
		private SystemComp systemComp;
		private ArrayList requirementsList;
		private int ServiceRequestID;
		private ArrayList subRequestsCollection;
		private SemanticSimilarity scoringEngine;
		private GenericReqCompPair[] pairs;

		public DecomposeSystemRequest(SystemComp sC, ArrayList rList, int SID)
		{
			this.systemComp = sC;
			this.requirementsList = rList;
			this.ServiceRequestID = SID;
			this.scoringEngine = new SemanticSimilarity();

			pairs = PairUpRequirements();
		} //End Class Constructor

		/// <summary>
		/// This method takes a system request in the form of many functional
		/// requirements and pairs each of them with every requirement, itself included.
		/// This is an operation of order O(n^2) where n = number of requirements.
		/// The result is passed through RemoveDuplicatePairs().
		/// </summary>
		/// <returns>An array of GenericReqCompPairs</returns>
		private GenericReqCompPair[] PairUpRequirements()
		{
			ArrayList pairs = new ArrayList();

			// testList refers to the same list, not a copy, so the loop pairs every requirement
			// with every one including itself. For example, 3 requirements give 9 pairs.
			ArrayList testList = requirementsList;
			for (int i = 0; i < requirementsList.Count; i++) 
			{
				for(int j = 0; j < testList.Count; j++)
				{
					// Every element must be a FunctReqComp, or the cast throws
					// InvalidCastException.
					FunctReqComp one = (FunctReqComp)requirementsList[i];
					FunctReqComp two = (FunctReqComp)testList[j];
					GenericReqCompPair tuple = new GenericReqCompPair(one,two);
					pairs.Add(tuple);
				}
			}
			GenericReqCompPair[] pairsArray = (GenericReqCompPair[])pairs.ToArray(typeof(GenericReqCompPair));
			return this.RemoveDuplicatePairs(pairsArray);

		} //End PairUpRequirements

		/// <summary>
		/// This method removes pairs that are already contained in the result list.
		/// </summary>
		/// <param name="source">List of Pairs with duplicates</param>
		/// <returns>List of Pairs with no duplicates</returns>
		private GenericReqCompPair[] RemoveDuplicatePairs(GenericReqCompPair[] source)
		{
			ArrayList aCopy = new ArrayList();
			bool advance;

			foreach(GenericReqCompPair pair in source)
			{
				advance = false;
				// This checks to see if we have already placed it in the new list
				foreach(GenericReqCompPair cPair in aCopy)
				{
					// The == operator of GenericReqCompPair decides what counts as a duplicate
					// here, including whether (a,b) and (b,a) are the same pair.
					if (cPair == pair)
					{
						advance = true;
						break;
					}
				}
				if (!advance)
				{
					aCopy.Add(pair);
				}

			} //End of foreach

			GenericReqCompPair[] copy = (GenericReqCompPair[])aCopy.ToArray(typeof(GenericReqCompPair));
			return copy;
				
		}//End RemoveDuplicatePairs

		/// <summary>
		/// This method scores each pair of functional requirements by the semantic
		/// similarity of their descriptions.
		/// </summary>
		/// <param name="reqPairs"></param>
		private bool ScorePairsByReqDescription(GenericReqCompPair[] reqPairs)
		{
			foreach(GenericReqCompPair pair in reqPairs)
			{
				FunctReqComp first = (FunctReqComp)pair.First;
				FunctReqComp second = (FunctReqComp)pair.Second;

				pair.DescriptionScore = scoringEngine.GetScore(first.DescriptionString,second.DescriptionString);
			}

			return true;
		}//End ScorePairsByReqDescription

		/// <summary>
		/// Scores are written onto the stored pairs, so repeat calls rescore the same objects. The
		/// method never reaches the null return, because scoring always returns true.
		/// </summary>
		public GenericReqCompPair[] Decompose()
		{
			if (ScorePairsByReqDescription(pairs))
			{
				return pairs;
			}
			else
			{
				return null;
			}

		}

	} //End Class DecomposeSystemRequest
}
