/*
 * Splits a service request made of actions into smaller sub requests by grouping actions that look
 * alike. Decompose runs a fixed pipeline: it scores each ordered pair of distinct actions on text
 * similarity and on how close their normal-course positions are, couples pairs that pass a
 * threshold, gives each couple a mean intra-pair score, and keeps couples that pass a second
 * threshold as clusters. Each distinct cluster, and then each action left outside all clusters, is
 * stored as a sub request through database inserts plus an XML file. The fields carry state from
 * step to step, so the steps must run in the order Decompose calls them.
 */
using System;
using System.Collections;
using System.Web;
using System.Data.OleDb;
using ClassComponents;
using WordsMatching;
using XMLProc;
using DBInsert_;
using DBSelect_;

namespace TelveVex
{
	public class DecomposeActionRequest
	{
		private const double THRESHOLD_MPSS = 0.35;
		private const decimal THRESHOLD_MIPS = 0.25M;
		private string fileRef;
		private int serviceRequestID;
		private ArrayList actionsList;
		private int ucID;
		private ArrayList subRequestsCollection;
		private SemanticSimilarity scoringEngine;
		private ActionCompPair[] pairs;
		private ActionCompPairCouple[] coupledPairs;
		private ArrayList allClusteredActions;
		private ArrayList subRequestIDsAndFileRefs;

		public DecomposeActionRequest( string fRef, int ucid, ArrayList aL, int sID )
		{
			fileRef = fRef;
			ucID = ucid;
			actionsList = aL;
			serviceRequestID = sID;
			scoringEngine = new SemanticSimilarity();
		}

		/// <summary>
		/// Pairs up every two entries of actionsList that differ by the != test. Duplicates are
		/// dropped by the pair type's equality, so whether both (a, b) and (b, a) survive depends
		/// on how that type compares pairs.
		/// </summary>
		private ActionCompPair[] PairUpActions() 
		{
			ArrayList pairsAL = new ArrayList();
			foreach(ActionComp act1 in actionsList)
			{
				foreach(ActionComp act2 in actionsList)
				{
					if( act1 != act2 )
					{
						ActionCompPair pair = new ActionCompPair(act1, act2);
						if( !pairsAL.Contains(pair))
						{
							pairsAL.Add(pair);
						}
					}
				}
			}
			return (ActionCompPair[])pairsAL.ToArray(typeof(ActionCompPair));
		}

		private void ScorePairs( ActionCompPair[] pairs ) 
		{
			foreach(ActionCompPair p in pairs)
			{
				if( p != null )
				{
					ActionComp first = p.First;
					ActionComp second = p.Second;
					if( first != null && second != null )
					{
						p.DescriptionScore = Math.Round(scoringEngine.GetScore(first.NatLang, second.NatLang), 3);
						// The course score is the absolute gap between normal-course positions,
						// taken as the square root of its square. It is then turned into a
						// closeness: a gap of 0 scores 1, and any other gap scores its reciprocal.
						p.NormalCourseIDScore = first.ActionInNormalCourseID - second.ActionInNormalCourseID;
						p.NormalCourseIDScore = Convert.ToInt32(Math.Sqrt(p.NormalCourseIDScore * p.NormalCourseIDScore));
						if (p.NormalCourseIDScore == 0)
							p.NormalCourseIDScore = 1;
						  else p.NormalCourseIDScore = 1 / p.NormalCourseIDScore;
						// Weighted sum of the two scores: a text score of 0.4 with positions 3 and
						// 4 gives 0.26 + 0.35 = 0.61, which clears THRESHOLD_MPSS.
						p.MeanPairSimilarityScore = Math.Round(p.DescriptionScore * 0.65, 3) + 
													Math.Round(p.NormalCourseIDScore * 0.35, 3);
					}
				}
			}
		}

		/// <summary>
		/// Reads the pairs field, so ScorePairs must already have run. Every two different pairs
		/// whose mean scores both reach 0.35 form a couple, and the couple type's equality removes
		/// duplicates.
		/// </summary>
		private ActionCompPairCouple[] CouplePairsOfCloseActions()
		{
			ArrayList pairsAL = new ArrayList();			
			foreach(ActionCompPair p1 in pairs)
			{
				foreach(ActionCompPair p2 in pairs)
				{
					if( !p1.Equals(p2) )
					{
						if(p1.MeanPairSimilarityScore >= THRESHOLD_MPSS && p2.MeanPairSimilarityScore >= THRESHOLD_MPSS)
						{
							ActionCompPairCouple pairCouple = new ActionCompPairCouple(p1, p2);
							if( !pairsAL.Contains(pairCouple))
							{
								pairsAL.Add(pairCouple);
							}
						}
					}
				}
			}

			return (ActionCompPairCouple[])pairsAL.ToArray(typeof(ActionCompPairCouple));
		}

		private bool ScoreCouples()
		{		
			foreach(ActionCompPairCouple couple in coupledPairs)
			{
				if( couple != null )
				{
					ActionCompPair first = couple.First;
					ActionCompPair second = couple.Second;
					if( first != null && second != null )
					{
						//count identical pairs among each other and increase their mipS
						ArrayList identicalPairs = new ArrayList();
						// Cross pairs join each action of the first pair with each action of the
						// second, skipping any pairing of an action with itself; there are at most
						// four.
						if( !first.First.Equals(second.First) )
						{
							identicalPairs.Add(new ActionCompPair(first.First, second.First));
						}
						if( !first.First.Equals(second.Second) )
						{
							identicalPairs.Add(new ActionCompPair(first.First, second.Second));
						}
						
						if( !first.Second.Equals(second.First) )
						{
							identicalPairs.Add(new ActionCompPair(first.Second, second.First));
						}
						if( !first.Second.Equals(second.Second) )
						{
							identicalPairs.Add(new ActionCompPair(first.Second, second.Second));
						}
						// The total starts at 0.1 before the cross-pair scores are added, and that
						// base stays in the average: cross scores of 0.4 and 0.5 give (0.1 + 0.4 +
						// 0.5) / 2 = 0.5.
						decimal totalMipSIncreaseValue = 1*0.1M;
						if( identicalPairs.Count > 0 )
						{
							ArrayList identicalCompleteDataPairs = new ArrayList(pairs);
							foreach(ActionCompPair pair1 in identicalPairs)
							{
								// A freshly built cross pair has no score of its own, so its
								// scored copy is found in pairs by equality.
								ActionCompPair pair2 = (ActionCompPair)identicalCompleteDataPairs[identicalCompleteDataPairs.IndexOf(pair1)];
								pair1.MeanPairSimilarityScore = pair2.MeanPairSimilarityScore;
								totalMipSIncreaseValue += (decimal)pair1.MeanPairSimilarityScore;
							}
							couple.MeanIntraPairSimilarity = Math.Round(totalMipSIncreaseValue / identicalPairs.Count, 3);
						}
						else
						{
							// A couple with no cross pairs gets 0.1, which is below
							// THRESHOLD_MIPS, so ClusterCouplesOfClosePairs never keeps it.
							couple.MeanIntraPairSimilarity = 0.1M;
						}
					}
					else return false;
				}
				else return false;
			}
			return true;
		}
		
		/// <summary>
		/// Returns the result of the last sub request written, or an empty string when none was
		/// written.
		/// </summary>
		private string SaveSubRequests()
		{
			subRequestsCollection = new ArrayList();
			subRequestIDsAndFileRefs = new ArrayList();
			ActionCompPairCouple[] clusteredCouples = ClusterCouplesOfClosePairs();
			//save each sub request as a service request with a unique filetref
			WriteServiceRequest wsr = new WriteServiceRequest( fileRef, actionsList,  "ActionComp");
			DBSelect dbs = new DBSelect();
			DBInsert dbi = new DBInsert();
			int subCounter = 1;
			string result = "";
			foreach(ActionCompPairCouple couple in clusteredCouples)
			{
				//create las cluster or get it
				ArrayList members = new ArrayList();
				
				members.Add(couple.First.First);
				if(!members.Contains(couple.First.Second))
				{
					members.Add(couple.First.Second);
				}
				if(!members.Contains(couple.Second.First))
				{
					members.Add(couple.Second.First);
				}
				if(!members.Contains(couple.Second.Second))
				{
					members.Add(couple.Second.Second);
				}

				ActionCluster ac = new ActionCluster();
				ac.Members = members;
				// ActionCluster equality decides whether this member set was already saved; only
				// new sets are written.
				if(!subRequestsCollection.Contains(ac))
				{
					subRequestsCollection.Add(ac);
					writeSubRequest(ref wsr, ref dbs, ref dbi, ref subCounter, ref result, members);
				}
				
			}

			//get all core requierements
			foreach(ActionComp act in actionsList)
			{
				// Any action outside every kept couple becomes a single-action sub request. This
				// depends on allClusteredActions, which ClusterCouplesOfClosePairs filled at the
				// start of this method.
				if(!allClusteredActions.Contains(act))
				{
					ArrayList coreCluster = new ArrayList();

					coreCluster.Add(act);
					writeSubRequest(ref wsr, ref dbs, ref dbi, ref subCounter, ref result, coreCluster);
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps couples whose intra-pair score reaches 0.25 and records all their actions in
		/// allClusteredActions.
		/// </summary>
		private ActionCompPairCouple[] ClusterCouplesOfClosePairs()
		{
			ArrayList pairsAL = new ArrayList();
			allClusteredActions = new ArrayList();
			foreach(ActionCompPairCouple couple in coupledPairs)
			{
				if(couple.MeanIntraPairSimilarity >= THRESHOLD_MIPS)
				{
					pairsAL.Add(couple);
					//save actions in the cluster list
					PopulateClusteredActionsList(couple.First);
					PopulateClusteredActionsList(couple.Second);
				}
			}
			return (ActionCompPairCouple[])pairsAL.ToArray(typeof(ActionCompPairCouple));
		}

		private void PopulateClusteredActionsList(ActionCompPair pair)
		{
			if(!allClusteredActions.Contains(pair.First))
			{
				allClusteredActions.Add(pair.First);
			}
			if(!allClusteredActions.Contains(pair.Second))
			{
				allClusteredActions.Add(pair.Second);
			}
		}
		private void writeSubRequest(ref WriteServiceRequest wsr, ref DBSelect dbs, ref DBInsert dbi, ref int counter, ref string result, ArrayList acts)
		{
			//Create a service request record for the decomposed sub request
			string userID = "demo_user";
			int sID = dbs.GetMaxServiceRequestID() + 1;//since there is no auto-number at the server 
			// The counter advances only after a full success, so after a failed attempt the next
			// sub request reuses the same file name.
			string subXmlPathNFileRef = fileRef + "sub" + counter + ".xml";
			result = dbi.InsertSubServiceRequestAction(sID, userID, subXmlPathNFileRef, ucID, serviceRequestID);
			//For optimising the procedure, the result is returned in order to break if the sub-request
			//insertion (as the first step) fails
			//Create a service request-related action record for the decomposed sub request

			string insertErrors = "";
			if(result == "")
			{
				for(int i = 0; i < acts.Count; i++ )
				{
					ActionComp act = (ActionComp)acts[i];
					insertErrors += dbi.InsertSubServiceRequestWithAction(sID, act.ActionID);
					// FunctReqs is read in steps of two and NonFunctReqs in steps of three, and
					// the first entry of each group is taken as the requirement ID. A trailing
					// incomplete group is skipped.
					for(int j = 0; j < act.FunctReqs.Count-1; j+=2)
					{
						insertErrors += dbi.InsertSubServiceRequestWithReq(sID, Convert.ToInt32(act.FunctReqs[j]));
					}
					for(int j = 0; j < act.NonFunctReqs.Count-2; j+=3)
					{
						insertErrors += dbi.InsertSubServiceRequestWithReq(sID, Convert.ToInt32(act.NonFunctReqs[j]));
					}
				}
				result = insertErrors;
				// Error texts from the link inserts are concatenated, so an empty string means
				// every insert returned no error.
				if(insertErrors == "")
				{
					//Write xml representing the decoposed sub request
					wsr.xmlPath = @"Subs\" + subXmlPathNFileRef;
					wsr.actionCompList = acts;
					wsr.WriteActionCompToXml(sID);
					counter++;
					result = "fine";
				}
			}

			// A successful sub request appends its ID and then its file reference, so the list
			// alternates between ID and file reference.
			if(result.Equals("fine"))
			{
				subRequestIDsAndFileRefs.Add(sID);
				subRequestIDsAndFileRefs.Add(subXmlPathNFileRef);
			}
		}
		
		/// <summary>
		/// Returns that alternating list. Each step reads fields set by the step before it, which
		/// fixes the order of the calls below.
		/// </summary>
		public ArrayList Decompose()
		{
			pairs = PairUpActions();
			scoringEngine = new SemanticSimilarity();
			ScorePairs(pairs);
			coupledPairs = CouplePairsOfCloseActions();
			ScoreCouples();
			
			SaveSubRequests();
			
			return subRequestIDsAndFileRefs;
		}
	}
}
