using System;

namespace ClassComponents
{
	/// <summary>
	/// The enumeration used in determining which dictionary to use
	/// </summary>
	public enum ExpansionType 
	{
		/// <summary>
		/// The enumerations are not given explicit values, so members take values from zero in
		/// order; inserting or reordering members changes the stored numbers.
		/// </summary>
		Synonym, 
		Hypernym,
		Gloss,
		// Other spellings that the pages and libraries use for the same three members.
		SYNONYM = Synonym, synonym = Synonym, SynonymExpansion = Synonym,
		HYPERNYM = Hypernym, hypernym = Hypernym, HypernymExpansion = Hypernym,
		GLOSS = Gloss, gloss = Gloss, definition = Gloss, GlossExpansion = Gloss
	};

	/// <summary>
	/// The enumeration used in determining part of speech to use in synonym determination
	/// </summary>
	public enum PartOfSpeechType
	{ 
		Noun, 
		Verb, 
		Adjective, 
		Adverb,
		// Other spellings that the pages and libraries use for the same four members.
		NOUN = Noun, noun = Noun,
		VERB = Verb, verb = Verb,
		ADJECTIVE = Adjective, adjective = Adjective, Adj = Adjective, adj = Adjective,
		ADVERB = Adverb, adverb = Adverb, Adv = Adverb, adv = Adverb
	};

	/// <summary>
	/// The enumeration used in determining the type of registry to use
	/// </summary>
	public enum RegistryType
	{ 
		Faceted,
		JXTA,
		UDDI,
		ebXML,
		Pattern,
		Faceted_Local,
		// The registries as the query pages, the query service proxy and QueryPreparation name
		// them; spellings of the same registry share its value.
		SECSE, SECSE_LOCAL, ESD, All_Registries, TaxonomyServer, INITIAL, LocalMockQueryRegistry,
		SeCSEInternal = SECSE, SeCSEServiceRegistry = SECSE,
		SeCSELocalFederation = SECSE_LOCAL, SeCSE_Federation_Local = SECSE_LOCAL, SeCSEServiceRegistrySe = SECSE_LOCAL, LocalQueryRegistry = SECSE_LOCAL,
		Pattern_Catalogue = Pattern, PatternRegistry = Pattern
	};

	/// <summary>
	/// A plain data holder: every field starts at null or zero and nothing is checked on set, so
	/// callers must fill in and validate the values they rely on.
	/// </summary>
	public class Action
	{
		
		private string	domainName;
		private string	useCaseName;
		private int		actionID;
		private string	natLang;
		/// <summary>
		/// Both actors are free text and may be left null.
		/// </summary>
		private string	actor1;
		private string	actor2;
		private string	actionName;
		private string	actionType;
		private string	objectName;
		/// <summary>
		/// Kept separately from actionID; the class does not tie the two together.
		/// </summary>
		private int		ucid;

		public Action() {}

		public string DomainName
		{
			get		{ return domainName;}
			set		{ domainName = value;}
		}

		public string UseCaseName
		{
			get		{ return useCaseName;}
			set		{ useCaseName = value;}
		}

		public int ActionID
		{
			get		{ return actionID;}
			set		{ actionID = value;}
		}

		public string NatLang
		{
			get		{ return natLang;}
			set		{ natLang = value;}
		}

		public string Actor1
		{
			get		{ return actor1;}
			set		{ actor1 = value;}
		}

		public string Actor2
		{
			get		{ return actor2;}
			set		{ actor2 = value;}
		}
		
		public string ActionName
		{
			get		{ return actionName;}
			set		{ actionName = value;}
		}

		public string ActionType
		{
			get		{ return actionType;}
			set		{ actionType = value;}
		}

		public string ObjectName
		{
			get		{ return objectName;}
			set		{ objectName = value;}
		}

		public int UCID
		{
			get		{ return ucid;}
			set		{ ucid = value;}
		}

	}
}
