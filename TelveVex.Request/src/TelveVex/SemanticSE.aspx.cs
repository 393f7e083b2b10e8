/*
 * Scores service descriptions against the text typed into TextBox1 by word overlap, and writes the
 * intermediate steps to the HTTP response. Button1_Click parses the service list from an XML file
 * into an id-to-description SortedList. CalculateScore and then CalculateScoreNeighbors each load
 * a few documents into the shared words and docs tables through AddDocument, call ReIndex, and
 * read the query's neighbour scores with MostSimilarToInitial or MostSimilarTo. They clear both
 * tables before the next service. IndexDocument builds the neighbour scores by following shared
 * words from the query to other documents, and on from those documents at half the weight per
 * level. The first pass stores one score per matching service in scoreValuesInitial, which the
 * second pass filters to choose the services it scores again alongside service 30.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;

using ClassComponents;
using QueryMatching;
using System.Data.SqlClient;
using NLP;
using WordNet;
using QueryExpansion;

namespace TelveVex
{
    public class SemanticSE : System.Web.UI.Page
    {
        /// <summary>
        /// Service key to query score, filled by MostSimilarToInitial during CalculateScore and
        /// then pruned by CalculateScoreNeighbors. ASP.NET builds a new page object for each
        /// request, so this starts empty on every postback.
        /// </summary>
        public LookupCollection scoreValuesInitial = new LookupCollection();
        /// <summary>
        /// Neighbour scores from the second pass, written by MostSimilarTo.
        /// </summary>
        public LookupCollection scoreValues = new LookupCollection();

        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// These tables belong to the page of one request. Callers clear them after each scoring
        /// pass.
        /// </summary>
        public Hashtable words = new Hashtable();
        public Hashtable docs = new Hashtable();

        /// <summary>
        /// A key that was never saved gives null, because the Hashtable indexer returns null for a
        /// missing key; AddDocument and IndexDocument both test for that. The prefix is added here
        /// and in SaveWord, so callers pass the bare word.
        /// </summary>
        public WordIndex LoadWord(string key)
        {
            return (WordIndex)words["word-" + key];
        }
        /// <summary>
        /// Replaces whatever is stored under the word; AddDocument saves the same object back after
        /// updating it.
        /// </summary>
        public void SaveWord(string key, Object obj)
        {
            words["word-" + key] = obj;
        }

        /// <summary>
        /// Returns null for an unknown key, which AddDocument uses to decide whether to create the
        /// document and the MostSimilarTo methods use to return early.
        /// </summary>
        public Document LoadDoc(string key)
        {
            return (Document)docs["doc-" + key];
        }
        public void SaveDoc(string key, Object obj)
        {
            docs["doc-" + key] = obj;
        }

        /// <summary>
        /// Returns the Hashtable's live value collection, so it changes as documents are saved or
        /// the table is cleared.
        /// </summary>
        public System.Collections.ICollection Documents()
        {
            return docs.Values;
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
        }
        private void InitializeComponent()
        {
        }

        public void ReIndex()
        {
            // All relatives tables are emptied before any indexing starts, because IndexDocument
            // adds to whatever score a relative already has; a second ReIndex over the same
            // documents would otherwise double every score.
            foreach (Object o in docs.Values)
            {
                if (o is Document)
                {
                    Document doc = (Document)o;
                    doc.relatives.Clear();
                }
            }

            foreach (Object o in docs.Values)
            {
                if (o is Document)
                {
                    Document doc = (Document)o;
                    Response.Write("Processing doc " + doc.dockey + "<br>");
                    // Each root starts with fresh seen-word and seen-document tables and full
                    // weight 1.0, and all scores found anywhere in its recursion go into the
                    // root's own relatives table.
                    IndexDocument(doc, doc.relatives, new Hashtable(), new Hashtable(), 1.0, 1);
                }
            }

        }

        /// <summary>
        /// restrictwords and restrictdocs are shared by the whole recursion under one root, so a
        /// word contributes once and a document is expanded at most once, at the first point it is
        /// reached. Every word of the root is marked at depth 1, so the root cannot pick up a score
        /// for itself at deeper levels.
        /// </summary>
        private double IndexDocument(Document parent, Hashtable relatives, Hashtable restrictwords, Hashtable restrictdocs, double relativeScore, int depth)
        {
            foreach (String word in parent.words.Keys)
            {
                if (restrictwords[word] !=null)
                    // saw this word before.
                    continue;
                restrictwords[word] = word;
                
                WordIndex wrd = LoadWord(word);
                if (wrd == null || wrd.documents.Count == 0)
                    continue; // no known relatives... 

                // Words found in many documents count for less. Example at depth 1 with weight
                // 1.0: a word in 2 documents gives 1/√2 ≈ 0.707 to the other one. At depth 2 the
                // weight is 0.5, so a word in 4 documents gives 0.5/2 = 0.25 to each of the three
                // others.
                double dscore = relativeScore / Math.Sqrt(wrd.documents.Count);

                foreach (Object otherDoc in wrd.documents.Keys)
                {
                    String docKey = (String)otherDoc;
                    if (docKey.Equals(parent.dockey))
                        continue; // this is us.
                    Object d = (Object)relatives[docKey];
                    // Scores from different words and levels accumulate; the first hit stores
                    // dscore plus zero.
                    relatives[docKey] = dscore + (d != null ? (double)d : 0);
                    Response.Write(HttpUtility.HtmlEncode(parent.dockey) + " word:" + HttpUtility.HtmlEncode(word) + " relative:" + HttpUtility.HtmlEncode(docKey) + " score+=:" + dscore + "<br>");
                }
            }
            // Documents first reached at depth 9 still receive scores here, but their words are
            // not followed.
            if (depth >= 9)
            {
                return 0.0; // don't recurse.
            }
            // get copy since it may be updated...
            ArrayList docs = new ArrayList(relatives.Keys);
            // Documents added by deeper calls are not in this snapshot, but the deeper call's own
            // loop can still expand them, since relatives is the same table.
            foreach (String docKey in docs)
            {
                if (restrictdocs[docKey] != null)
                    // saw this doc before.
                    continue;
                // Marked before the recursive call, so a document that is reached again further
                // down is skipped rather than expanded twice.
                restrictdocs[docKey] = docKey;
                Document par = (Document)LoadDoc(docKey);
                if (par == parent)
                    // here we are again..
                    continue;
                // Each level halves the weight: 0.5 at depth 2, 0.25 at depth 3, down to 1/256 at
                // depth 9.
                double candrelativeScore = IndexDocument(par, relatives, restrictwords, restrictdocs, relativeScore / 2.0, depth + 1);
            }
            return 0.0;
        }

        public void AddDocument(string dockey, string documentstring)
        {
            // If a document with this key is already loaded, documentstring is ignored and the
            // stored document's words are only registered again.
            Document doc = (Document)LoadDoc(dockey);
            if (doc == null)
            {
                doc = new Document(dockey, documentstring);
                SaveDoc(dockey, doc);
            }
            foreach (String word in doc.words.Keys)
            {
                WordIndex widx = (WordIndex)LoadWord(word);
                if (widx == null)
                {
                    widx = new WordIndex();
                }
                // The word index records which documents contain the word. The stored 1.0 never
                // varies, and IndexDocument uses only the number of entries and their keys.
                widx.documents[dockey] = (Object)1.0;
                SaveWord(word, widx);
            }
        }

        /// <summary>
        /// Sorts neighbours by score, and neighbours with the same score by key. The results are
        /// stored lowest first and printed highest first.
        /// </summary>
        public void MostSimilarToInitial(string dockey)
        {
            Document doc = (Document)LoadDoc(dockey);
            if (doc == null)
                return;
            Response.Write("Document neighbours for : " + dockey + "<br>");
            SortedList s = new SortedList();
            if (doc.relatives.Count > 0)
            {
                Object score = "";
                foreach (DictionaryEntry r in doc.relatives)
                {
                    Double val = (Double)r.Value;
                    // Keying by the (score, key) pair keeps equal scores apart; keyed by score
                    // alone, a later neighbour would overwrite an earlier one with the same score.
                    // Example: relatives {5: 1.414, 3: 1.414, 7: 0.707} sort as (0.707, 7),
                    // (1.414, 3), (1.414, 5).
                    s[Tuple.Create(val, (String)r.Key)] = r.Key;
                }
                for (int c = 0; c < s.Count; c++)
                {
                    // Adds one entry per neighbour, neighbour key to score, in rising score order:
                    // 7, 3, 5 for the example above.
                    scoreValuesInitial.Add(s.GetByIndex(c), ((Tuple<Double, String>)s.GetKey(c)).Item1);
                }
                // Walking back from the end prints 5, 3, then 7 for that example.
                for (int c = s.Count - 1; c >= 0; c--)
                {
                    String key = (String)s.GetByIndex(c);
                    score = ((Tuple<Double, String>)s.GetKey(c)).Item1;

                    Response.Write("... score: ");
                    Response.Write(score);
                    Response.Write(" belongs to " + key + "<br>");
                }
            }          
        }

        /// <summary>
        /// Works like MostSimilarToInitial but writes to scoreValues; serviceID only appears in the
        /// heading and plays no part in the scores.
        /// </summary>
        public void MostSimilarTo(string dockey, int serviceID)
        {
            Document doc = (Document)LoadDoc(dockey);
            if (doc == null)
                return;
            Response.Write("Document neighbours for : " + dockey + "_" + serviceID + "<br>");
            SortedList s = new SortedList();
            if (doc.relatives.Count > 0)
            {
                Object score = "";
                foreach (DictionaryEntry r in doc.relatives)
                {
                    Double val = (Double)r.Value;
                    s[Tuple.Create(val, (String)r.Key)] = r.Key;
                }
                for (int c = 0; c < s.Count; c++)
                {
                    scoreValues.Add(s.GetByIndex(c), ((Tuple<Double, String>)s.GetKey(c)).Item1);
                }
                for (int c = s.Count - 1; c >= 0; c--)
                {
                    String key = (String)s.GetByIndex(c);
                    score = ((Tuple<Double, String>)s.GetKey(c)).Item1;

                    Response.Write("... score: ");
                    Response.Write(score);
                    Response.Write(" belongs to " + key + "<br>");
                }
            }
        }

        /// <summary>
        /// Indexes three of the sample descriptions under keys a, h and i in the shared tables,
        /// without clearing them first, and prints the word keys that Document extracted from each.
        /// </summary>
        public void Test()
        {
             String s10 = @"Moves a line from a travellers itinerary.Returns an XML Document containing traveller information for which the current user is responsible.Returns an XML document containing bookings for the current user";

             String s15 = @"Queries the database, returning all the properties matching the given address elements. As many of the address elements should be provided along with the formatted Address parameter which is used to assess the confidence of the match.";

            String s20 = @"The GetSectByID Web method accepts a single xsd:string argument value to specify the	title, part, and section numbers for HTTP GET or POST operations. GetSectByID translates the single string argument into the arguments required	by the GetSection method.";

            String s30 = @"Send Wap bookmark using	Nokia smart messaging Send a class 0 message that will be dispalyed immediately. Send text message to Cellcom subscriber list.Send binary message to Cellcom subscriber.Send wap url using wap push. Use description to	send push";

            String s40 = @"retrieves an array of book Info (author, title, isbn) given a keyword. Vendor price data is not provided in the elements of the array.retrieves book information for a given ISBN.	Returns	an XML schema containing title,	author,	publisher, pubdate";

            String s50 = @"This method gets the booked Numbers of a Range.	This method books a Number. This method	logs in	and gets the highest available Number of a Range. This method gets the reserved	Numbers	of a User in a Range. This method gets the Login Information";

            String s60 = @"GetSpeech requires a string formatted phrase from one of Shakespeare's plays as	input. The speech, speaker, and	play will be returned as an XML	string.	Sample Shakespeare Phrases: To be, or not to be	My kingdom for a horse Get thee	to a nunnery";

            String s70 = @"A driver is driving his car. The driver needs to locate a customer's address. The driver activates FIAT's address location service to retrieve the address of the customer. The service provides the customer address. The driver confirms that this is the correct address.";

            String s80 = @"A driver is driving his car. The driver needs to determine the route to the customer's address. The driver activates FIAT's route selection service to provide the route to the customer's address. The service computes the route. The service provides the route information to the driver. The driver selects the route provided. ";

            String s90 = @"Returns a list	containing liquidity rates that	are between specified dates. WebService	provides information on	Liquidity Situation in the Banking System. Documentation is here.Returns the current banking liquidity rate.Returns a list of banking";

            if (!s10.Equals(String.Empty))
                AddDocument("a", s10);
            if (!s15.Equals(String.Empty))
                AddDocument("h", s15);
            if (!s70.Equals(String.Empty))
                AddDocument("i", s70);

            foreach (String word in LoadDoc("a").words.Keys)
            {
                Response.Write(word + ", ");
            }

            Response.Write("<br>");

            foreach (String word in LoadDoc("h").words.Keys)
            {
                Response.Write(word + ", ");
            }

            Response.Write("<br>");

            foreach (String word in LoadDoc("i").words.Keys)
            {
                Response.Write(word + ", ");
            }

            Response.Write("<br>");
        }

        /// <summary>
        /// Turns a text file of '='-separated fields into the SampleServices.xml file that
        /// SelectServiceDescriptionFromXml reads.
        /// </summary>
        private void SaveServicesToXml()
        {
            // First read service descriptions from text file and append them to an array list  
            ArrayList arrayDescList = new ArrayList();
            FileStream fileStream = new FileStream(SettingsTool.GetSetting("AppPath") + @"xml\ServiceDB.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader streamReader = new StreamReader(fileStream);
            int count = 0;
            char[] separator = { '=' };
            string txtServiceDBLine;

            txtServiceDBLine = streamReader.ReadToEnd();
            streamReader.Close();
            fileStream.Close();

            //Split input into descriptions
            string[] txtDescList = txtServiceDBLine.Split(separator);
            foreach (string txtServicedesc in txtDescList)
            {
                // Every field is lower-cased before it is written. Because '=' is the only
                // separator, no field can contain '=', and any line breaks stay inside the fields.
                arrayDescList.Add(txtServicedesc.ToLower());             
            }

            //Save service information to Xml file.
            XmlTextWriter textWriter = new XmlTextWriter(SettingsTool.GetSetting("XmlFilePath") + "SampleServices.xml", null);
            textWriter.WriteStartDocument();

            // Services are numbered from 1 in file order; CalculateScoreNeighbors converts these
            // ids to int and looks one up by the id 30.
            int id=1;
            textWriter.WriteStartElement("Services");
            // Fields are taken in groups of four, and any leftover fields are dropped. Example: 10
            // fields give services from fields 0-3 and 4-7, and fields 8-9 are ignored. An empty
            // text file splits into one empty field, so no Service element is written.
            for (int i = 0; i < arrayDescList.Count - 3; i = i + 4)
            {
                textWriter.WriteStartElement("Service");
                textWriter.WriteAttributeString("id", id.ToString());
                textWriter.WriteElementString("ServiceName", arrayDescList[i].ToString());
                textWriter.WriteElementString("WSDL", arrayDescList[i + 1].ToString());
                textWriter.WriteElementString("Description", arrayDescList[i + 2].ToString());
                textWriter.WriteElementString("Domain", arrayDescList[i + 3].ToString());
                textWriter.WriteEndElement();
                id++;
            }
            textWriter.WriteEndElement();

            textWriter.Flush();
            textWriter.Close();



        }
     
        /// <summary>
        /// Returns id attribute to Description text. The keys are strings, so the SortedList orders
        /// them as text, with "10" before "9", and both scoring passes walk them in that order.
        /// SortedList.Add throws on a repeated id.
        /// </summary>
        private SortedList SelectServiceDescriptionFromXml()
        {
            SortedList serviceDescriptionList = new SortedList();
            
            XmlTextReader reader = new XmlTextReader(SettingsTool.GetSetting("XmlFilePath") + "SampleServices.xml");
            reader.DtdProcessing = DtdProcessing.Prohibit;
            //Viewing data of Xml
            StringBuilder docStringBuilder = new StringBuilder();
            reader.WhitespaceHandling = WhitespaceHandling.None;
            // Skips the XML declaration, consumes the opening Services tag, and leaves the reader
            // on the first Service start tag.
            reader.ReadStartElement();
            // The loop ends when the reader reaches the closing Services tag, or the end of an
            // empty Services element. This depends on whitespace being switched off above, so
            // that every Read lands on an element.
            while (!reader.EOF && !reader.LocalName.Equals("Services"))
            {
                // Read while the reader is still on the Service start tag, where its attributes
                // are available.
                string key = reader.GetAttribute("id");
               
                reader.Read(); // Read Service element
                while (!reader.LocalName.Equals("Service"))
                {

                    string docelementstring = reader.LocalName;
                    // Moves onto the element's text node. ReadString then returns that text and
                    // leaves the reader on the element's end tag, so the next Read reaches the
                    // following child element or the closing Service tag.
                    reader.Read(); // Read Attribute Element<ServiceName>
                   
                    string docStr = reader.ReadString();

                    // Only the description is kept; the name, WSDL and domain are read past.
                    if (docelementstring.Equals("Description"))
                    {
                        serviceDescriptionList.Add(key, docStr);
                        
                    }
                    reader.Read();
                }
                // Moves past the closing Service tag to the next Service or to the closing
                // Services tag.
                reader.Read();
            }

            reader.Close();

            return serviceDescriptionList;
        }

        /// <summary>
        /// Scores each service on its own against the query. Only that one service and the query
        /// are indexed, then the tables are cleared before moving to the next service.
        /// Because of this, the word weights always come from at most two documents.
        /// </summary>
        private void CalculateScore(SortedList serviceDescriptionList)
        {
            for (int i = 0; i < serviceDescriptionList.Count; i++)
            {
                // A service without a description has no document to score.
                if (serviceDescriptionList.GetByIndex(i).ToString().Equals(String.Empty))
                    continue;
                // The service is added before the query. The query is added again on every pass
                // because docs is cleared at the end of each one.
                AddDocument(serviceDescriptionList.GetKey(i).ToString(), serviceDescriptionList.GetByIndex(i).ToString());
                if (!TextBox1.Text.Equals(String.Empty))
                    AddDocument("query", TextBox1.Text);
                foreach (String word in LoadDoc(serviceDescriptionList.GetKey(i).ToString()).words.Keys)
                {
                    Response.Write(HttpUtility.HtmlEncode(word) + ", ");
                }
                Response.Write("<br>");
                foreach (String word in LoadDoc("query").words.Keys)
                {
                    Response.Write(HttpUtility.HtmlEncode(word) + ", ");
                }
                Response.Write("<br>");
                // With only these two documents, the query's score for the service is 1/√2 ≈ 0.707
                // per distinct shared word. Words in only one of them have no other document, and
                // the recursion into the service finds no further documents. Three shared words
                // give about 2.12.
                ReIndex();

                Response.Write("<br>" + serviceDescriptionList.GetKey(i).ToString() + ":<br>");
                // Adds this service's score to scoreValuesInitial; a service that shares no word
                // with the query has no relatives and gets no entry.
                MostSimilarToInitial("query");
                // Clearing keeps each service's score separate. Otherwise word counts would grow
                // across services, lowering each dscore, and earlier services would appear among
                // the query's neighbours.
                words.Clear();
                docs.Clear();
                Response.Write("<br>");

                Response.Write("<br>");
            }
        }

        /// <summary>
        /// Drops any service whose score against the query is below 1, then rescores the services
        /// that were not kept. Each of these is indexed together with the service whose id is 30
        /// and the query.
        /// </summary>
        private void CalculateScoreNeighbors(LookupCollection scoreValuesInitial, SortedList serviceDescriptionList)
        {
            // Button1_Click passes this same field, so the assignment leaves it referring to the
            // same collection.
            this.scoreValuesInitial = scoreValuesInitial;
            
            foreach (Object keys in scoreValuesInitial.Keys)
            {
                Object key=keys;
                
                {
                    double score = Convert.ToDouble(scoreValuesInitial[key]);
                    // From CalculateScore, a score below 1 means at most one distinct shared word
                    // (about 0.707). Two shared words give about 1.41 and are kept.
                    if (score < 1)
                        scoreValuesInitial.Remove(key);
                }
            }

            foreach (Object keys in scoreValuesInitial.Keys)
            {
                Object key=keys;
                String values = scoreValuesInitial[key].ToString();
                Response.Write(key + ": " + values + "<br>");
            }
            int i;
            
            for (i = 0; i < serviceDescriptionList.Count; i++)
            {
                bool duplicate = false;
                foreach (object keys in scoreValuesInitial.Keys)
                {
                    object key = keys;
                    // The keys are compared as numbers, so ids must be numeric.
                    int suffix = Convert.ToInt32(key);

                    // A service counts as kept when its numeric id matches any remaining key.
                    // Services that never got a score are not kept, so they are rescored too.
                    if (Convert.ToInt32(serviceDescriptionList.GetKey(i)) == suffix)
                        duplicate = true;


                }
                if (!duplicate)
                {
                    int suffix;
                    if (!serviceDescriptionList.GetByIndex(i).ToString().Equals(String.Empty))
                        AddDocument(serviceDescriptionList.GetKey(i).ToString(), serviceDescriptionList.GetByIndex(i).ToString());
                    suffix = 30;
                    // Service 30 is indexed in every rescoring pass and looked up by its string
                    // key "30". When the current service is 30 itself, AddDocument finds it
                    // already loaded and only registers its words again.
                    AddDocument(suffix.ToString(), serviceDescriptionList[suffix.ToString()].ToString());
                    if (!TextBox1.Text.Equals(String.Empty))
                        AddDocument("query", TextBox1.Text);
                    Response.Write(HttpUtility.HtmlEncode(serviceDescriptionList.GetByIndex(i).ToString()) + "<br>");

                    // With three documents, a word shared by all three gives 1/√3 ≈ 0.577 to each
                    // of the query's neighbours. A word shared by the service and service 30 but
                    // not by the query adds 0.5/√2 ≈ 0.354 to one of the two through the depth-2
                    // expansion.
                    ReIndex();

                    // Cleared for each service, so after the loop scoreValues holds only the
                    // neighbours of the last service that was rescored.
                    scoreValues.Clear();
                    MostSimilarTo("query", Convert.ToInt32(serviceDescriptionList.GetKey(i)));
                    words.Clear();
                    docs.Clear();
                    Response.Write("<br>");

                    Response.Write("<br>");
                }
            }
        }

        /// <summary>
        /// CalculateScore must run first, because it fills scoreValuesInitial, which
        /// CalculateScoreNeighbors then filters. Both passes walk the same parsed list and leave
        /// words and docs empty when they finish.
        /// </summary>
        protected void Button1_Click(object sender, System.EventArgs e)
        {
            SortedList serviceDescriptionList = SelectServiceDescriptionFromXml();
            
            CalculateScore(serviceDescriptionList);
            CalculateScoreNeighbors(scoreValuesInitial, serviceDescriptionList);
        }

        protected void Button2_Click(object sender, System.EventArgs e)
        {

            
        }
    }
    #endregion
}
