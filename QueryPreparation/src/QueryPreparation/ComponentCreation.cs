/*
 * Converts deserialized query parts into term-list components for class-based search.
 * CreateESDQueryComponent picks a branch from the componentType string, casts the incoming object
 * and turns each text field into a term list with CreateTermStructure. CreateTermStructure always
 * returns a three-element ArrayList of single, compound and additional terms. Action components
 * also get functional and non-functional requirement lists from the two helpers at the end, which
 * reuse CreateTermStructure for each requirement's description.
 */
using System;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using System.Web;

using ClassComponents;
using DataServiceQueryPreparation_;
using QueryExpansion;
using WSD;
using NLP;

using XMLProc.ESDQuerySerialized;



namespace QueryPreparation
{
    public class ComponentCreation
    {
        /// <summary>
        /// Captured once when the instance is constructed; HttpContext.Current is null when no web
        /// request is running.
        /// </summary>
        public HttpContext context = HttpContext.Current;

        public ComponentCreation()
        {
        
        }

        /// <summary>
        /// This method creates the existing term structure of each class component for 
        /// the query pre-pocessing of class based search  
        /// </summary>
        public ArrayList CreateTermStructure(object termComponent)
        {
            // The result always has three entries in a fixed order: index 0 is the single-term
            // list, 1 the compound-term list, 2 the additional-term list. Each list keeps the
            // source order.
            ArrayList termList = new ArrayList();


            ArrayList singleTermList = new ArrayList();
            ArrayList compTermList = new ArrayList();
            ArrayList addTermList = new ArrayList();

            // These empty lists are replaced by the lists from the term structure below, so those
            // three source lists must be non-null (empty is fine), because each loop reads Count.
            List<TermType> singleTermListObj = new List<TermType>(), compTermListObj = new List<TermType>(), addTermListObj = new List<TermType>(); ;

            TermStructureType termComp = null;

            SingleTerm singleTerm = null;
            CompoundTerm compTerm = null;
            AdditionalTerm addTerm = null;

            // A null argument passes this cast but fails at the next line when TermStructure is
            // read. An object of another type throws InvalidCastException here.
            termComp = (TermStructureType)termComponent;

            TermStructureTypeTermStructure termStr = termComp.TermStructure;
            singleTermListObj = termStr.SingleTerm;
            compTermListObj = termStr.CompoundTerm;
            addTermListObj = termStr.AdditionalTerm;

            for (int i = 0; i < singleTermListObj.Count; i++)
            {
                TermType singleTermObj = singleTermListObj[i];

                singleTerm = new SingleTerm();

                singleTerm.TermValue = singleTermObj.Value;

                // A missing expansion type is stored as the literal "empty", so a single term
                // never carries a null ExpType. Additional terms below copy expType as is, null
                // included.
                if (singleTermObj.expType == null)
                    singleTerm.ExpType = "empty";
                else
                    singleTerm.ExpType = singleTermObj.expType;


                singleTerm.ExpWeight = singleTermObj.expWeight;
                // Numeric fields go through Convert.ToInt32, so a null value in a reference-typed
                // field becomes 0 instead of raising an error.
                singleTerm.Occurrence = Convert.ToInt32(singleTermObj.occurrence);
                singleTerm.Pos = singleTermObj.pos.ToString();
                singleTerm.RefTerm = Convert.ToInt32(singleTermObj.refTerm);
                singleTerm.RefTermValue = singleTermObj.refTermValue;
                singleTerm.TermID = Convert.ToInt32(singleTermObj.termID);
                singleTerm.Wnsn = Convert.ToInt32(singleTermObj.wnsn);

                singleTermList.Add(singleTerm);

            }

            // Compound terms keep only their ID and text; no expansion, position or reference data
            // is copied.
            for (int i = 0; i < compTermListObj.Count; i++)
            {
                TermType compTermObj = compTermListObj[i];

                compTerm = new CompoundTerm();

                compTerm.TermID = Convert.ToInt32(compTermObj.termID);
                compTerm.TermValue = compTermObj.Value;

                compTermList.Add(compTerm);

            }

            // Additional terms carry expansion and reference data but no Occurrence or Wnsn,
            // unlike single terms.
            for (int k = 0; k < addTermListObj.Count; k++)
            {
                TermType addTermObj = addTermListObj[k];

                addTerm = new AdditionalTerm();

                addTerm.ExpType = addTermObj.expType;
                addTerm.ExpWeight = addTermObj.expWeight;
                addTerm.Pos = addTermObj.pos.ToString();
                addTerm.RefTerm = Convert.ToInt32(addTermObj.refTerm);
                addTerm.RefTermValue = addTermObj.refTermValue;
                addTerm.TermID = Convert.ToInt32(addTermObj.termID);
                addTerm.TermValue = addTermObj.Value;

                addTermList.Add(addTerm);

            }



            // Callers reach the three lists by position, so this add order must not change.
            termList.Add(singleTermList);
            termList.Add(compTermList);
            termList.Add(addTermList);

            return termList;
        }



        /// <summary>
        /// Matches componentType exactly and case-sensitively against "SystemComp", "UseCaseComp"
        /// or "ActionComp", and returns a SystemTermListComp, UseCaseTermListComp or
        /// ActionTermListComp. Any other string returns null. The caller must pass an object of the
        /// matching type and cast the result back.
        /// </summary>
        public object CreateESDQueryComponent(object component, string componentType)
        {
            if (componentType.Equals("SystemComp"))
            {
                SystemTermListComp systemTermComp = new SystemTermListComp();

                SystemComponent sysComp = (SystemComponent)component;

                systemTermComp.SystemID = Convert.ToInt32(sysComp.systemID);

                ArrayList termStrList = new ArrayList();

                // Each optional text field follows one rule: present becomes a three-list term
                // structure, absent becomes null rather than an empty list, so consumers must
                // check for null.
                if (sysComp.SystemName != null)
                {
                    termStrList = CreateTermStructure(sysComp.SystemName);
                    systemTermComp.SystemName = termStrList;
                }
                else
                {
                    systemTermComp.SystemName = null;
                }

                if (sysComp.Other != null)
                {
                    termStrList = CreateTermStructure(sysComp.Other);
                    systemTermComp.Other = termStrList;
                }
                else
                {
                    systemTermComp.Other = null;
                }

                return systemTermComp;
            }
            else if (componentType.Equals("UseCaseComp"))
            {
                UseCaseTermListComp useCaseTermListComp = new UseCaseTermListComp();

                UseCaseComponent useCaseComp = (UseCaseComponent)component;

                useCaseTermListComp.UseCaseID = Convert.ToInt32(useCaseComp.useCaseID);
                // Reset before the check below, which then sets the final value either way.
                useCaseTermListComp.UseCaseName = null;

                ArrayList useCaseTermList = new ArrayList();

                if (useCaseComp.UseCaseName != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.UseCaseName);
                    useCaseTermListComp.UseCaseName = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.UseCaseName = null;
                }

                // The Actors list must be non-null, because Count is read here. With no actors the
                // result's Actors is null. Otherwise each actor needs an ActorName, since
                // CreateTermStructure cannot handle a null term structure.
                if (!(useCaseComp.Actors.Count.Equals(0)))
                {
                    foreach (ActorType actType in useCaseComp.Actors)
                    {
                        ActorTermList actTermList = new ActorTermList();
                        // Actor types are always stored as empty strings; only the actor name is
                        // converted.
                        actTermList.ActorType = string.Empty;
                        actTermList.ActorName = CreateTermStructure(actType.ActorName);
                        useCaseTermListComp.Actors.Add(actTermList);
                    }
                }
                else
                {
                    useCaseTermListComp.Actors = null;
                }

                if (useCaseComp.Precis != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.Precis);
                    useCaseTermListComp.Precis = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.Precis = null;
                }

                if (useCaseComp.ProblemStmt != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.ProblemStmt);
                    useCaseTermListComp.ProblemStmt = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.ProblemStmt = null;
                }

                if (useCaseComp.Assumptions != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.Assumptions);
                    useCaseTermListComp.Assumptions = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.Assumptions = null;
                }

                if (useCaseComp.Preconditions != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.Preconditions);
                    useCaseTermListComp.Preconditions = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.Preconditions = null;
                }

                if (useCaseComp.SuccessEnd != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.SuccessEnd);
                    useCaseTermListComp.SuccessEnd = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.SuccessEnd = null;
                }

                // The source field UnSuccessEnd is stored under the result's FailedEnd, and
                // TriggerEvent further down is stored under Trigger.
                if (useCaseComp.UnSuccessEnd != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.UnSuccessEnd);
                    useCaseTermListComp.FailedEnd = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.FailedEnd = null;
                }

                if (useCaseComp.TriggerEvent != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.TriggerEvent);
                    useCaseTermListComp.Trigger = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.Trigger = null;
                }

                if (useCaseComp.Other != null)
                {
                    useCaseTermList = CreateTermStructure(useCaseComp.Other);
                    useCaseTermListComp.Other = useCaseTermList;
                }
                else
                {
                    useCaseTermListComp.Other = null;
                }

                return useCaseTermListComp;

            }
            else if (componentType.Equals("ActionComp"))
            {
                ActionTermListComp actionTermListComp = new ActionTermListComp();

                ActionComponent actionComp = (ActionComponent)component;

                actionTermListComp.ActionID = Convert.ToInt32(actionComp.actionID);

                ArrayList actionTermList = new ArrayList();

                // Same actor handling as in the use-case branch: an empty list becomes null, and
                // each actor's name is converted while its type is left empty.
                if (!(actionComp.Actors.Count.Equals(0)))
                {
                    foreach (ActorType actType in actionComp.Actors)
                    {
                        ActorTermList actTermList = new ActorTermList();
                        actTermList.ActorType = string.Empty;
                        actTermList.ActorName = CreateTermStructure(actType.ActorName);
                        actionTermListComp.Actors.Add(actTermList);
                    }
                }
                else
                {
                    actionTermListComp.Actors = null;
                }

                if (actionComp.ActionDescription != null)
                {
                    // The action description goes into the result's NatLang field.
                    actionTermList = CreateTermStructure(actionComp.ActionDescription);
                    actionTermListComp.NatLang = actionTermList;
                }
                else
                {
                    actionTermListComp.NatLang = null;
                }


                ArrayList functReqsComp = new ArrayList();
                ArrayList nonFunctReqsComp = new ArrayList();

                // Requirement lists are always built, even when empty, unlike the other fields,
                // which become null. The source lists must be non-null because both helpers read
                // Count.
                functReqsComp = CreateESDQueryFunctReqComp(actionComp.FunctReqs);
                nonFunctReqsComp = CreateESDQueryNonFunctReqComp(actionComp.NonFunctReqs);

                actionTermListComp.FunctReqs = functReqsComp;
                actionTermListComp.NonFunctReqs = nonFunctReqsComp;

                return actionTermListComp;

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one FunctReqComp per input in input order, for example two inputs give a two-item
        /// list. The ID comes from FcID and the description from that same TermStructureType's term
        /// structure.
        /// </summary>
        public ArrayList CreateESDQueryFunctReqComp(List<TermStructureType> functionalReqTypes)
        {
            ArrayList functReqsComp = new ArrayList();

            for (int i = 0; i < functionalReqTypes.Count; i++ )
            {
                TermStructureType functReqType = functionalReqTypes[i];
                FunctReqComp functReq = new FunctReqComp();

                functReq.FunctReqID = Convert.ToInt32(functReqType.FcID);
                functReq.Description = CreateTermStructure(functReqType);

                functReqsComp.Add(functReq);

            }


            return functReqsComp;

        }

        /// <summary>
        /// Works like the functional version, except that the ID comes from NFcID and ReqType is
        /// stored as its string form.
        /// </summary>
        public ArrayList CreateESDQueryNonFunctReqComp(List<TermStructureType> nonFunctionalReqTypes)
        {
            ArrayList nonFunctReqsComp = new ArrayList();

            for (int i = 0; i < nonFunctionalReqTypes.Count; i++)
            {
                TermStructureType nonFunctReqType = nonFunctionalReqTypes[i];
                NonFunctReqComp nonFunctReq = new NonFunctReqComp();

                nonFunctReq.NonFunctReqID = Convert.ToInt32(nonFunctReqType.NFcID);
                nonFunctReq.ReqType = nonFunctReqType.ReqType.ToString();
                nonFunctReq.Description = CreateTermStructure(nonFunctReqType);

                nonFunctReqsComp.Add(nonFunctReq);

            }


            return nonFunctReqsComp;

        }




    }
}
