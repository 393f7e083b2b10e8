using System;
using System.Collections;
using ClassComponents;

namespace NLP
{
	/// <summary>
	/// Zusammenfassende Beschreibung für PosExtraction.
	/// </summary>
	public class PosExtraction
	{
		//declaration of different ArrayLists
		public ArrayList nounList = new ArrayList();
		public ArrayList verbList = new ArrayList();
		public ArrayList adjList = new ArrayList();
		public ArrayList advList = new ArrayList();
		public ArrayList completeList= new ArrayList();

		public PosExtraction()
		{}
		/// <summary>
		/// Methode, ordnet in den Terms den entsprechenden PoS-Typ zu und sortiert sie 
		/// nach ihrer Wortart in die vier ArrayLists nounList, verbList, adjList und advList
		/// </summary>
		/// <param name="taggedWords">Arraylist mit den, mit allen Terms und zugehoerigen
		///PoS-Taggs gemerged, Liste</param>
		public void GetAllPoS(ArrayList taggedWords)
		{
			for (int i=0; i<taggedWords.Count; i++)
			{	
			    SingleTerm tagString = (SingleTerm)taggedWords[i];
			    string pos=tagString.Pos;
				
				// simple POS-Based categorization
				if(pos.Equals("NN") || pos.Equals("NNS") || pos.Equals("NNP")
					|| pos.Equals("NNPS"))
                    nounList.Add(tagString);
				else if (pos.Equals("VB") || pos.Equals("VBD") 
					|| pos.Equals("VBG") || pos.Equals("VBN") 
					|| pos.Equals("VBP") || pos.Equals("VBZ"))
					verbList.Add(tagString);
				else if(pos.Equals("JJ") || pos.Equals("JJR") 
					|| pos.Equals("JJS"))
					adjList.Add(tagString);
				else if(pos.Equals("RB") || pos.Equals("RBR") 
					|| pos.Equals("RBS"))
					advList.Add(tagString);
			}
		}
	}
}
