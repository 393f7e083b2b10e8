/*
 * Splits a use-case service request into sub requests by grouping requirements that look alike.
 * Decompose first loads each requirement's rationale and creation time from the database. It then
 * scores every pair of distinct requirements on description, rationale, creation time and entry
 * order, couples pairs that pass a threshold, scores each couple, and keeps couples that pass a
 * second threshold as clusters. Each distinct cluster, then each requirement outside all clusters,
 * is saved as a sub request record with requirement links and an XML file written from the use
 * case. Fields carry state between the steps, so their order matters.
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
	public class DecomposeUseCaseRequest
	{
		private const double THRESHOLD_MPSS = 0.35;
		private const decimal THRESHOLD_MIPS = 0.25M;
		private string fileRef;
		private int serviceRequestID;
		private UseCaseComp useCaseComp;
		private int ucID;
		private GenericReqComp[] requirementsList;
		private ArrayList subRequestsCollection;
		private SemanticSimilarity scoringEngine;
		private GenericReqCompPair[] pairs;
		private GenericReqCompPairCouple[] coupledPairs;
		private ArrayList allClusteredRequirements;
		private ArrayList subRequestIDsAndFileRefs;

		public DecomposeUseCaseRequest( string fRef, int ucid, UseCaseComp uCC, GenericReqComp[] rList, int sID )
		{
			fileRef = fRef;
			ucID = ucid;
			useCaseComp = uCC;
			requirementsList = rList;
			serviceRequestID = sID;
			scoringEngine = new SemanticSimilarity();
		}

		/// <summary>
		/// The exact runtime type chooses the ID: a FunctReqComp uses FunctReqID, and any other
		/// type is cast to NonFunctReqComp and uses NonFunctReqID. The database row supplies the
		/// Rationale and TimeCreated that ScorePairs later compares.
		/// </summary>
		private void CompleteRequirementsPropertiesFromDB()
		{
			DBSelect dbS = new DBSelect();
			foreach(GenericReqComp req in requirementsList)
			{
				Requirement tmpReq;
				System.Type type = req.GetType();
				int id;//It is about OrderEntered since ReqID is an auto-number
				if( type == typeof(FunctReqComp) )
				{
					FunctReqComp fReq = (FunctReqComp)req;
					tmpReq = dbS.GetRequirement( id = fReq.FunctReqID );
				}
				else
				{
					NonFunctReqComp nfReq = (NonFunctReqComp)req;
					tmpReq = dbS.GetRequirement( id = nfReq.NonFunctReqID );
				}
				req.Rationale = tmpReq.Rational;
				req.TimeCreated = tmpReq.DateCreated;
				// Takes the ID that was assigned inside the GetRequirement call above.
				req.OrderEntered = id;
			}
		}

		/// <summary>
		/// Pairs up every two entries that differ by the != test, dropping duplicates by the pair
		/// type's equality.
		/// </summary>
		private GenericReqCompPair[] PairUpRequirements() 
		{
			ArrayList pairsAL = new ArrayList();
			foreach(GenericReqComp req1 in requirementsList)
			{
				foreach(GenericReqComp req2 in requirementsList)
				{
					if( req1 != req2 )
					{
						GenericReqCompPair pair = new GenericReqCompPair(req1 ,req2);
						if( !pairsAL.Contains(pair))
						{
							pairsAL.Add(pair);
						}
					}
				}
			}
			GenericReqCompPair[] pairs = (GenericReqCompPair[])pairsAL.ToArray(typeof(GenericReqCompPair));
			return pairs;
		}

		/// <summary>
		/// Keeps the first occurrence of each element, tested with ==, and preserves the input
		/// order.
		/// </summary>
		private GenericReqCompPair[] RemoveDuplicatePairs(GenericReqCompPair[] source)
		{
			ArrayList pairsAL = new ArrayList();
			foreach(GenericReqCompPair p1 in source)
			{
				bool found = false;
				foreach(GenericReqCompPair p2 in pairsAL)
				{
					if( p2 == p1 )
					{
						found = true;
						break;
					}
				}
				if(!found)
				{
					pairsAL.Add(p1);
				}
			}

			return (GenericReqCompPair[])pairsAL.ToArray(typeof(GenericReqCompPair));
		}

		private void ScorePairs( GenericReqCompPair[] pairs ) 
		{
			foreach(GenericReqCompPair p in pairs)
			{
				if( p != null )
				{
					GenericReqComp first = p.First;
					GenericReqComp second = p.Second;
					if( first != null && second != null )
					{
						p.DescriptionScore = Math.Round(scoringEngine.GetScore(first.DescriptionString, second.DescriptionString), 3);
						p.RationaleScore = Math.Round(scoringEngine.GetScore(first.Rationale, second.Rationale), 3);
					
						//For order entered ->Time created score is reversed too 
						//to create a similarity measure out of the difference measure
						TimeSpan tSpan = first.TimeCreated - second.TimeCreated;
						tSpan = tSpan.Duration();
						p.TimeCreatedScore = tSpan.TotalSeconds;
						// Gaps under one second give the highest score, 1; otherwise the score is the
						// reciprocal of the gap in seconds, so a 10 s gap gives 0.1.
						if (p.TimeCreatedScore < 1)
							p.TimeCreatedScore = 1;
						  else p.TimeCreatedScore = 1/p.TimeCreatedScore;					
					
						// The entry-order score works like the time score: the absolute gap is
						// taken as the square root of its square, a gap of 0 scores 1, and any
						// other gap scores its reciprocal.
						p.OrderEnteredScore = first.OrderEntered - second.OrderEntered;
						p.OrderEnteredScore = Convert.ToInt32(Math.Sqrt(p.OrderEnteredScore * p.OrderEnteredScore));
						if (p.OrderEnteredScore == 0)
							p.OrderEnteredScore = 1;
						  else p.OrderEnteredScore = 1 / p.OrderEnteredScore;

						// The weights 0.6, 0.2, 0.1 and 0.1 sum to 1. Description 0.5, rationale
						// 0.5, a 10 s gap (0.1) and adjacent entries (1) give 0.3 + 0.1 + 0.01 +
						// 0.1 = 0.51.
						p.MeanPairSimilarityScore = Math.Round(p.DescriptionScore * 0.6, 3) + 
													  Math.Round(p.RationaleScore * 0.2, 3) +
													  Math.Round(p.TimeCreatedScore * 0.1, 3) +
													  Math.Round(p.OrderEnteredScore * 0.1, 3);
					}
				}
			}
		}

		/// <summary>
		/// Reads the pairs field after scoring. Every two different pairs whose mean scores both
		/// reach 0.35 form a couple, and duplicates are dropped by the couple type's equality.
		/// </summary>
		private GenericReqCompPairCouple[] CouplePairsOfCloseRequirements()
		{
			ArrayList pairsAL = new ArrayList();			
			foreach(GenericReqCompPair p1 in pairs)
			{
				foreach(GenericReqCompPair p2 in pairs)
				{
					if( !p1.Equals(p2) )
					{
						if(p1.MeanPairSimilarityScore >= THRESHOLD_MPSS && p2.MeanPairSimilarityScore >= THRESHOLD_MPSS)
						{
							GenericReqCompPairCouple pairCouple = new GenericReqCompPairCouple(p1, p2);
							if( !pairsAL.Contains(pairCouple))
							{
								pairsAL.Add(pairCouple);
							}
						}
					}
				}
			}

			return (GenericReqCompPairCouple[])pairsAL.ToArray(typeof(GenericReqCompPairCouple));
		}

		/// <summary>
		/// Keeps the first occurrence of each couple, tested with ==, and preserves the input
		/// order.
		/// </summary>
		private GenericReqCompPairCouple[] RemoveDuplicateCoupledPairs(GenericReqCompPairCouple[] source)
		{
			ArrayList pairsAL = new ArrayList();
			foreach(GenericReqCompPairCouple p1 in source)
			{
				bool found = false;
				foreach(GenericReqCompPairCouple p2 in pairsAL)
				{
					if( p2 == p1 )
					{
						found = true;
						break;
					}
				}
				if(!found)
				{
					pairsAL.Add(p1);
				}
			}

			return (GenericReqCompPairCouple[])pairsAL.ToArray(typeof(GenericReqCompPairCouple));
		}

		private bool ScoreCouples()
		{		
			foreach(GenericReqCompPairCouple couple in coupledPairs)
			{
				if( couple != null )
				{
					GenericReqCompPair first = couple.First;
					GenericReqCompPair second = couple.Second;
					if( first != null && second != null )
					{
						//count identical pairs among each other and increase their mipS
						ArrayList identicalPairs = new ArrayList();
						// Cross pairs join each requirement of the first pair with each
						// requirement of the second, skipping any pairing of a requirement with
						// itself.
						if( !first.First.Equals(second.First) )
						{
							identicalPairs.Add(new GenericReqCompPair(first.First, second.First));
						}
						if( !first.First.Equals(second.Second) )
						{
							identicalPairs.Add(new GenericReqCompPair(first.First, second.Second));
						}
						
						if( !first.Second.Equals(second.First) )
						{
							identicalPairs.Add(new GenericReqCompPair(first.Second, second.First));
						}
						if( !first.Second.Equals(second.Second) )
						{
							identicalPairs.Add(new GenericReqCompPair(first.Second, second.Second));
						}
						// The 0.1 base is part of the average: cross scores of 0.4, 0.5 and 0.6
						// give (0.1 + 1.5) / 3, which rounds to 0.533.
						decimal totalMipSIncreaseValue = 1*0.1M;
						if( identicalPairs.Count > 0 )
						{
							ArrayList identicalCompleteDataPairs = new ArrayList(pairs);
							foreach(GenericReqCompPair pair1 in identicalPairs)
							{
								// Copies the score from the matching scored pair in pairs, found
								// by equality, because the new cross pair has none.
								GenericReqCompPair pair2 = (GenericReqCompPair)identicalCompleteDataPairs[identicalCompleteDataPairs.IndexOf(pair1)];
								pair1.MeanPairSimilarityScore = pair2.MeanPairSimilarityScore;
								totalMipSIncreaseValue += (decimal)pair1.MeanPairSimilarityScore;
							}
							couple.MeanIntraPairSimilarity = Math.Round(totalMipSIncreaseValue / identicalPairs.Count, 3);
						}
						else
						{
							// A couple with no cross pairs gets 0.1, which is below
							// THRESHOLD_MIPS, so it is never clustered.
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
			GenericReqCompPairCouple[] clusteredCouples = ClusterCouplesOfClosePairs();
			//save each sub request as a service request with a unique filetref
			WriteServiceRequest wsr = new WriteServiceRequest( fileRef, useCaseComp, "UseCaseComp" );
			DBSelect dbs = new DBSelect();
			DBInsert dbi = new DBInsert();
			int subCounter = 1;
			string result = "";
			foreach(GenericReqCompPairCouple couple in clusteredCouples)
			{
				//create las cluster or get it
				ArrayList members = new ArrayList();
				// Fresh lists are created for each cluster, so each sub request's XML and links
				// cover only its own requirements.
				ArrayList fReqTypes = new ArrayList();
				ArrayList fReqIDs = new ArrayList();
				ArrayList nFReqTypes = new ArrayList();
				ArrayList nFReqIDs = new ArrayList();
				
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

				RequirementCluster rc = new RequirementCluster();
				rc.Members = members;
				// RequirementCluster equality decides whether this member set was already saved;
				// only new sets are written.
				if(!subRequestsCollection.Contains(rc))
				{
					subRequestsCollection.Add(rc);
					writeSubRequest(ref wsr, ref dbs, ref dbi, ref subCounter, ref result, members, ref fReqTypes, ref fReqIDs, ref nFReqTypes, ref nFReqIDs);
				}
				
			}

			//get all core requierements
			foreach(GenericReqComp req in requirementsList)
			{
				// Any requirement outside every kept couple becomes a single-requirement sub
				// request, using the list that ClusterCouplesOfClosePairs filled.
				if(!allClusteredRequirements.Contains(req))
				{
					ArrayList coreCluster = new ArrayList();
					ArrayList fReqTypes = new ArrayList();
					ArrayList fReqIDs = new ArrayList();
					ArrayList nFReqTypes = new ArrayList();
					ArrayList nFReqIDs = new ArrayList();

					coreCluster.Add(req);
					writeSubRequest(ref wsr, ref dbs, ref dbi, ref subCounter, ref result, coreCluster, ref fReqTypes, ref fReqIDs, ref nFReqTypes, ref nFReqIDs);
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps couples whose intra-pair score reaches 0.25 and records all their requirements in
		/// allClusteredRequirements.
		/// </summary>
		private GenericReqCompPairCouple[] ClusterCouplesOfClosePairs()
		{
			ArrayList pairsAL = new ArrayList();
			allClusteredRequirements = new ArrayList();
			foreach(GenericReqCompPairCouple couple in coupledPairs)
			{
				if(couple.MeanIntraPairSimilarity >= THRESHOLD_MIPS)
				{
					pairsAL.Add(couple);
					//save requirements in the cluster list
					PopulateClusteredRequirementsList(couple.First);
					PopulateClusteredRequirementsList(couple.Second);
				}
			}
			return (GenericReqCompPairCouple[])pairsAL.ToArray(typeof(GenericReqCompPairCouple));
		}

		private void PopulateClusteredRequirementsList(GenericReqCompPair pair)
		{
			if(!allClusteredRequirements.Contains(pair.First))
			{
				allClusteredRequirements.Add(pair.First);
			}
			if(!allClusteredRequirements.Contains(pair.Second))
			{
				allClusteredRequirements.Add(pair.Second);
			}
		}
		/// <summary>
		/// The loop overwrites maxCouple at each couple that reaches THRESHOLD_MIPS, so it returns
		/// the last such couple in coupledPairs, or null if there is none.
		/// </summary>
		private GenericReqCompPairCouple clusterMaximumCouple()
		{
			decimal maxMIPS = 0.1M;
			GenericReqCompPairCouple maxCouple = null;
			foreach(GenericReqCompPairCouple couple in coupledPairs)
			{
				if(couple.MeanIntraPairSimilarity >= THRESHOLD_MIPS)
				{
					maxMIPS = couple.MeanIntraPairSimilarity;
					maxCouple = couple;
				}
			}
			return maxCouple;
		}

		private void writeSubRequest(ref WriteServiceRequest wsr, ref DBSelect dbs, ref DBInsert dbi, ref int counter, ref string result, ArrayList reqs, ref ArrayList fReqTypes, ref ArrayList fReqIDs, ref ArrayList nFReqTypes, ref ArrayList nFReqIDs)
		{
			// The type and ID lists are filled from the members first, because both the link
			// inserts and the XML depend on them.
			foreach(GenericReqComp req in reqs)
			{
				buildRequirementsTypeLists(req, ref fReqTypes, ref fReqIDs, ref nFReqTypes, ref nFReqIDs);
			}
	
			//Create a service request record for the decomposed sub request
			string userID = "demo_user";
			int sID = dbs.GetMaxServiceRequestID() + 1;//since there is no auto-number at the server 
			// The counter advances only after a full success, so after a failed attempt the next
			// file name is reused.
			string subXmlPathNFileRef = fileRef + "sub" + counter + ".xml";
			result = dbi.InsertSubServiceRequestUC(sID, userID, subXmlPathNFileRef, ucID, serviceRequestID);
			//For optimising the procedure, the result is returned in order to break if the sub-request
			//insertion (as the first step) fails
			//Create a service request-related action record for the decomposed sub request
			SortedList sl = StoreAllSelectedReqs(fReqIDs, nFReqIDs);
			string insertErrors = "";
			// An empty result from the sub request insert is the condition for going on; any text
			// skips the links and the XML.
			if(result == "")
			{
				for(int i = 0; i < sl.Count; i++ )
				{
					insertErrors += dbi.InsertSubServiceRequestWithReq(sID, Convert.ToInt32(sl[i]));
				}
				result = insertErrors;
				if(insertErrors == "")
				{
					//Write xml representing the decoposed sub request
					wsr.xmlPath = @"Subs\" + subXmlPathNFileRef;
					// The XML is written from the use case together with the collected type lists,
					// not from the member list.
					wsr.WriteUseCaseCompToXml(sID, fReqTypes, nFReqTypes);
					counter++;
					result = "fine";
				}
			}

			// A successful sub request appends its ID and then its file reference, so the returned
			// list alternates.
			if(result.Equals("fine"))
			{
				subRequestIDsAndFileRefs.Add(sID);
				subRequestIDsAndFileRefs.Add(subXmlPathNFileRef);
			}
		}

		/// <summary>
		/// fReqTypes gets an ID and a description for each functional requirement, and nFReqTypes
		/// gets an ID, a type and a description for each non-functional one. The ID lists get only
		/// the IDs. The duplicate test looks for the ID anywhere in the type list.
		/// </summary>
		private void buildRequirementsTypeLists(GenericReqComp req, ref ArrayList fReqTypes, ref ArrayList fReqIDs, ref ArrayList nFReqTypes, ref ArrayList nFReqIDs)
		{
			if( req.GetType() == typeof(FunctReqComp) )
			{
				FunctReqComp fReq = (FunctReqComp)req;
				if( !fReqTypes.Contains(fReq.FunctReqID) )
				{

					fReqTypes.Add(fReq.FunctReqID);
					fReqTypes.Add(fReq.DescriptionString);
					fReqIDs.Add(fReq.FunctReqID);
				}
			}
			else
			{
				NonFunctReqComp nfReq = (NonFunctReqComp)req;
				if( !nFReqTypes.Contains(nfReq.NonFunctReqID) )
				{
					nFReqTypes.Add(nfReq.NonFunctReqID);
					nFReqTypes.Add(nfReq.ReqType);
					nFReqTypes.Add(nfReq.DescriptionString);
					nFReqIDs.Add(nfReq.NonFunctReqID);
				}
			}
		}
		/// <summary>
		/// Keys run from 0 to n - 1, with functional IDs first: two functional IDs and one
		/// non-functional ID give keys 0 and 1 for the functional ones and key 2 for the other. The
		/// values are strings, which writeSubRequest turns back into ints.
		/// </summary>
		private SortedList StoreAllSelectedReqs(ArrayList selectedFReqs, ArrayList selectedNFReqs)
		{
			SortedList sl = new SortedList();
			for(int i = 0; i < selectedFReqs.Count; i++)
			{
				sl.Add( i, selectedFReqs[i].ToString() );
			}
			for(int i = selectedFReqs.Count; i < selectedFReqs.Count + selectedNFReqs.Count; i++)
			{
				sl.Add( i, selectedNFReqs[i - selectedFReqs.Count].ToString() );
			}
			return sl;
		}
		/// <summary>
		/// Loading from the database must come first, because ScorePairs compares the rationale and
		/// time it fills in. Each later step reads fields set by the one before it, and the method
		/// returns the alternating ID and file-reference list.
		/// </summary>
		public ArrayList Decompose()
		{
			CompleteRequirementsPropertiesFromDB();
			pairs = PairUpRequirements();
			scoringEngine = new SemanticSimilarity();
			ScorePairs(pairs);
			coupledPairs = CouplePairsOfCloseRequirements();
			ScoreCouples();
			SaveSubRequests();
			
			return subRequestIDsAndFileRefs;
		}
	}
}
