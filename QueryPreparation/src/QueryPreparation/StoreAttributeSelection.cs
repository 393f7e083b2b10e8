/*
 * Reads a saved service request from XML and turns each non-empty text attribute into query terms
 * through a single QueryTermsProc. System and use-case attributes come from the XML file named
 * after the request ID. Use-case actor names come from the database instead. Actions, functional
 * requirements and non-functional requirements are passed in by the caller. Because every field
 * goes through the one shared QueryTermsProc, term IDs keep increasing across all attributes
 * handled by one object. The order in which the Store methods are called therefore decides which
 * IDs each attribute receives. Empty attributes map to null rather than to an empty term list.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using NLP;
using XMLProc;
using WordNet;
using WSD;
using QueryExpansion;
using DBSelectQueryPreparation_;
using ClassComponents;
using DBSelect = DBSelectQueryPreparation_.DBSelect;


namespace QueryPreparation
{
    public class StoreAttributeSelection
    {
        private HttpContext context = HttpContext.Current;

        /// <summary>
        /// XML file name built from the request ID. For ID 42 it is "ServiceRequest_42.xml".
        /// </summary>
        private string fileRef;
        private RegistryType registryType;
        private Object selectedPatterns;

        private int serviceRequestID = 0;
        private int currentDomID = 0;
        private int currentSysID = 0;
        private int currentUCID = 0;

        /// <summary>
        /// Passed together with fileRef to ReadServiceRequest to choose which request to read.
        /// </summary>
        private string serviceRequestType = String.Empty;

        /// <summary>
        /// Read only by the parameterless overloads at the end of the class. The overloads that
        /// take an argument use their own parameter of the same name instead.
        /// </summary>
        protected System.Collections.ArrayList functionalReqTypes = new System.Collections.ArrayList();    
        protected System.Collections.ArrayList nonFunctionalReqTypes = new System.Collections.ArrayList();
        private List<PartOfSpeechType> posTypeList = new List<PartOfSpeechType>();
        private List<ExpansionType> expansionTypeList = new List<ExpansionType>();
        //Processors:
        protected QueryTermsProc qtp;

        /// <summary>
        /// The part-of-speech and expansion lists are kept as given and passed unchanged to every
        /// PrepareQueryTerms call.
        /// </summary>
        public StoreAttributeSelection(int serviceRequestID, Object selectedPatterns, RegistryType registryType,
                                       int currentDomID, int currentSysID, int currentUCID,
                                       List<PartOfSpeechType> posTypeList, List<ExpansionType> expansionTypeList)
        {
            this.serviceRequestID = serviceRequestID;
            fileRef = "ServiceRequest_" + this.serviceRequestID.ToString() + ".xml";
            this.selectedPatterns = selectedPatterns;
            this.registryType = registryType;

            // "RevisedServiceRequest" is chosen only when patterns were selected and the registry
            // type is not INITIAL. A null pattern object or an INITIAL registry type both give
            // "ServiceRequest".
            if (selectedPatterns != null && !this.registryType.Equals(RegistryType.INITIAL))
                this.serviceRequestType = "RevisedServiceRequest";
            else
                this.serviceRequestType = "ServiceRequest";

            this.posTypeList = posTypeList;
            this.expansionTypeList = expansionTypeList;
            this.currentDomID = currentDomID;
            this.currentSysID = currentSysID;
            this.currentUCID = currentUCID;
            // One shared instance for every attribute, so IDs continue from one field to the next
            // instead of restarting at 1.
            qtp = new QueryTermsProc(currentDomID, currentSysID, currentUCID);
        }

        /// <summary>
        /// Each non-empty attribute gets both its prepared term list and its original text. An
        /// empty attribute gets a null term list and its text property is left unset.
        /// </summary>
        public SystemTermListComp StoreSelectedSystemTLAttributes()
        {
            SystemTermListComp sysTLComp = new SystemTermListComp();
            SystemComp selectedAttList;

            ReadServiceRequest sysReqCompRead = new ReadServiceRequest(fileRef, serviceRequestType);
            selectedAttList = sysReqCompRead.GetSystemCompFromXML();

            ArrayList temp = new ArrayList();
            sysTLComp.SystemID = currentSysID;
            // Only an exactly empty string counts as absent. Equals is called on the value itself,
            // so it must not be null.
            if (!selectedAttList.SystemName.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.SystemName);
                sysTLComp.SystemName = temp;
                sysTLComp.SystemNameText = selectedAttList.SystemName;
            }
            else
                sysTLComp.SystemName = null;

            if (!selectedAttList.Other.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.Other);
                sysTLComp.Other = temp;
                sysTLComp.OtherText = selectedAttList.Other;
            }
            else
                sysTLComp.Other = null;

            return sysTLComp;
        }



        /// <summary>
        /// Follows the same pattern as the system method for every use-case attribute. The
        /// exception is actors, whose names come from the database.
        /// </summary>
        public UseCaseTermListComp StoreSelectedUseCaseTLAttributes()
        {
            UseCaseTermListComp ucTLComp = new UseCaseTermListComp();
            UseCaseComp selectedAttList;
            ReadServiceRequest ucReqCompRead = new ReadServiceRequest(fileRef, serviceRequestType);
            selectedAttList = ucReqCompRead.GetUseCaseCompFromXML();

            ucTLComp.UseCaseID = currentUCID;
            ucTLComp.UseCaseName = null;

            ArrayList temp = new ArrayList();
            DBSelect dbSel;
            DataSet _dataSet;

            if (!selectedAttList.UseCaseName.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.UseCaseName);
                ucTLComp.UseCaseName = temp;
                ucTLComp.UseCaseNameText = selectedAttList.UseCaseName;
            }
            else
                ucTLComp.UseCaseName = null;

            // The XML actors text only decides whether actors are processed at all. The names
            // themselves come from every actor row stored for currentUCID.
            if (!selectedAttList.Actors.Equals(String.Empty))
            {
                dbSel = new DBSelect();
                _dataSet = dbSel.GetAllActorsWithinUC(currentUCID);

                // Expects the first table to have ActorType and ActorName columns. Each row
                // appends one entry to Actors and one to ActorsText, so both lists must already
                // exist on ucTLComp.
                DataTable actTable = _dataSet.Tables[0];
                foreach (DataRow actRow in actTable.Rows)
                {
                    ActorTermList actorTermList = new ActorTermList();
                    actorTermList.ActorType = actRow["ActorType"].ToString();
                    actorTermList.ActorName = qtp.PrepareQueryTerms(posTypeList,expansionTypeList,actRow["ActorName"].ToString().ToLower());
                    ucTLComp.Actors.Add(actorTermList);
                    ucTLComp.ActorsText.Add(actRow["ActorName"].ToString());
                }
            }
            else
                ucTLComp.Actors = null;

            if (!selectedAttList.Precis.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.Precis);
                ucTLComp.Precis = temp;
                ucTLComp.PrecisText = selectedAttList.Precis;
            }
            else
                ucTLComp.Precis = null;

            if (!selectedAttList.ProblemStmt.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.ProblemStmt);
                ucTLComp.ProblemStmt = temp;
                ucTLComp.ProblemStmtText = selectedAttList.ProblemStmt;
            }
            else
                ucTLComp.ProblemStmt = null;

            if (!selectedAttList.Assumptions.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.Assumptions);
                ucTLComp.Assumptions = temp;
                ucTLComp.AssumptionsText = selectedAttList.Assumptions;
            }
            else
                ucTLComp.Assumptions = null;

            if (!selectedAttList.Preconditions.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.Preconditions);
                ucTLComp.Preconditions = temp;
                ucTLComp.PreconditionsText = selectedAttList.Preconditions;
            }
            else
                ucTLComp.Preconditions = null;

            if (!selectedAttList.SuccessEnd.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.SuccessEnd);
                ucTLComp.SuccessEnd = temp;
                ucTLComp.SuccessEndText = selectedAttList.SuccessEnd;
            }
            else
                ucTLComp.SuccessEnd = null;

            if (!selectedAttList.FailedEnd.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.FailedEnd);
                ucTLComp.FailedEnd = temp;
                ucTLComp.FailedEndText = selectedAttList.FailedEnd;
            }
            else
                ucTLComp.FailedEnd = null;

            if (!selectedAttList.Trigger.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.Trigger);
                ucTLComp.Trigger = temp;
                ucTLComp.TriggerText = selectedAttList.Trigger;
            }
            else
                ucTLComp.Trigger = null;

            if (!selectedAttList.Other.Equals(String.Empty))
            {
                temp = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, selectedAttList.Other);
                ucTLComp.Other = temp;
                ucTLComp.OtherText = selectedAttList.Other;
            }
            else
                ucTLComp.Other = null;

            return ucTLComp;
        }

        /// <summary>
        /// Builds one term-list component per action, in input order. A null argument throws on
        /// Count.
        /// </summary>
        public ArrayList StoreSelectedActionTLAttributes(ArrayList actionCompList)
        {
            ArrayList actionCompTLList = new ArrayList();

            // An empty input list returns null rather than an empty list.
            if (actionCompList.Count > 0)
            {
                //retrieve all actions:
                for (int i = 0; i < actionCompList.Count; i++)
                {
                    ActionComp actionComp = (ActionComp)actionCompList[i];
                    ActionTermListComp actionCompTerms = new ActionTermListComp();
                    actionCompTerms.ActionID = actionComp.ActionID;
                    actionCompTerms.Actors = null;

                    // Actors on the action components are always null here; only the
                    // natural-language text is prepared.
                    if (actionComp.NatLang != null)
                        actionCompTerms.NatLang = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, actionComp.NatLang);
                    else
                        actionCompTerms.NatLang = null;

                    // An empty requirement list becomes null. A null list leaves FunctReqs at
                    // whatever ActionTermListComp starts with. The non-functional block below
                    // handles its list the same way.
                    if (actionComp.FunctReqs != null)
                    {
                        if (actionComp.FunctReqs.Count > 0)
                        {
                            actionCompTerms.FunctReqs = this.StoreAllSelectedFunctReqComp(actionComp.FunctReqs);
                        }
                        else
                            actionCompTerms.FunctReqs = null;
                    }

                    if (actionComp.NonFunctReqs != null)
                    {
                        if (actionComp.NonFunctReqs.Count > 0)
                        {
                            actionCompTerms.NonFunctReqs = this.StoreAllSelectedNonFunctReqComp(actionComp.NonFunctReqs);
                        }
                        else
                            actionCompTerms.NonFunctReqs = null;
                    }

                    actionCompTLList.Add(actionCompTerms);
                }
            }
            else
                actionCompTLList = null;

            return actionCompTLList;
        }

        private void StoreAllSelectedReqsTemp()
        {
        }

        /// <summary>
        /// Expects a flat list of ID/description pairs. For example, [3, "log in", 7, "log out"]
        /// yields two components with IDs 3 and 7. A null argument returns null, and an empty one
        /// returns an empty list.
        /// </summary>
        public ArrayList StoreAllSelectedFunctReqComp(ArrayList functionalReqTypes)
        {
            ArrayList completeFunReqComp = new ArrayList();

            if (functionalReqTypes != null)
            {
                // The loop steps by two. An odd count makes the last description lookup throw
                // ArgumentOutOfRangeException.
                for (int funcInd = 0; funcInd < functionalReqTypes.Count; )
                {
                    FunctReqComp frComp = new FunctReqComp();
                    // Convert.ToInt32 throws on values that are not numbers.
                    frComp.FunctReqID = Convert.ToInt32(functionalReqTypes[funcInd]);
                    frComp.Description = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, functionalReqTypes[funcInd + 1].ToString());
                    completeFunReqComp.Add(frComp);
                    funcInd++; funcInd++;
                }
            }
            else
                completeFunReqComp = null;

            return completeFunReqComp;
        }

        /// <summary>
        /// Expects a flat list of ID/type/description triples. For example, [5, "performance",
        /// "fast response"] yields one component with ID 5. The requirement type is copied as text;
        /// only the description is turned into terms.
        /// </summary>
        public ArrayList StoreAllSelectedNonFunctReqComp(ArrayList nonFunctionalReqTypes)
        {
            ArrayList completeNonFunReqComp = new ArrayList();

            if (nonFunctionalReqTypes != null)
            {
                for (int nonfuncInd = 0; nonfuncInd < nonFunctionalReqTypes.Count; )
                {
                    NonFunctReqComp nfrComp = new NonFunctReqComp();

                    nfrComp.NonFunctReqID = Convert.ToInt32(nonFunctionalReqTypes[nonfuncInd]);
                    nfrComp.ReqType = nonFunctionalReqTypes[nonfuncInd + 1].ToString();
                    nfrComp.Description = qtp.PrepareQueryTerms(posTypeList, expansionTypeList,nonFunctionalReqTypes[nonfuncInd + 2].ToString());
                    completeNonFunReqComp.Add(nfrComp);

                    // The loop steps by three, so a count that is not a multiple of three throws
                    // on the type or description lookup.
                    nonfuncInd++; nonfuncInd++; nonfuncInd++;
                }
            }
            else
                completeNonFunReqComp = null;

            return completeNonFunReqComp;
        }
        

        #region once used methods
        /// <summary>
        /// Same pairing rules as the overload above, but reads the protected functionalReqTypes
        /// field instead of a parameter.
        /// </summary>
        public ArrayList StoreAllSelectedFunctReqComp()
        {
            ArrayList completeFunReqComp = new ArrayList();
            if (functionalReqTypes != null)
            {
                for (int funcInd = 0; funcInd < functionalReqTypes.Count; )
                {
                    FunctReqComp frComp = new FunctReqComp();
                    frComp.FunctReqID = Convert.ToInt32(functionalReqTypes[funcInd]);
                    frComp.Description = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, functionalReqTypes[funcInd + 1].ToString());
                    completeFunReqComp.Add(frComp);
                    funcInd++; funcInd++;
                }
            }
            else
                completeFunReqComp = null;

            return completeFunReqComp;
        }

        /// <summary>
        /// Same triple rules as the overload above, but reads the protected nonFunctionalReqTypes
        /// field.
        /// </summary>
        public ArrayList StoreAllSelectedNonFunctReqComp()
        {
            ArrayList completeNonFunReqComp = new ArrayList();

            if (nonFunctionalReqTypes != null)
            {
                for (int nonfuncInd = 0; nonfuncInd < nonFunctionalReqTypes.Count; )
                {
                    NonFunctReqComp nfrComp = new NonFunctReqComp();

                    nfrComp.NonFunctReqID = Convert.ToInt32(nonFunctionalReqTypes[nonfuncInd]);
                    nfrComp.ReqType = nonFunctionalReqTypes[nonfuncInd + 1].ToString();
                    nfrComp.Description = qtp.PrepareQueryTerms(posTypeList, expansionTypeList, nonFunctionalReqTypes[nonfuncInd + 2].ToString());
                    completeNonFunReqComp.Add(nfrComp);

                    nonfuncInd++; nonfuncInd++; nonfuncInd++;
                }
            }
            else
                completeNonFunReqComp = null;

            return completeNonFunReqComp;
        }
#endregion

     }
}
