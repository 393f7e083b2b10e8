/*
 * Holds two ActionComp references as an unordered pair, together with three score values that
 * callers set and read. Members are compared with ==, so (a, b) and (b, a) count as the same pair
 * in Equals and in IsMember.
 */
namespace TelveVex
{
	public class ActionCompPair
	{
		ClassComponents.ActionComp first, second;
		ClassComponents.ActionComp[] pair;
		/// <summary>
		/// These scores are only stored here. Nothing in this class computes them.
		/// </summary>
		double descriptionScore, normalCourseIDScore, meanPairSimilarityScore;
		
		public ActionCompPair(ClassComponents.ActionComp x, ClassComponents.ActionComp y)
		{
			first = x;
			second = y;
		}
		
		/// <summary>
		/// Lets one instance be reused for another pair. Scores and the Pair array keep their old
		/// values.
		/// </summary>
		public void reset(ClassComponents.ActionComp x, ClassComponents.ActionComp y)
		{
			first = x;
			second = y;
		}

		public ClassComponents.ActionComp First
		{
			get
			{ return first; }
			set
			{ first = value; }
		}

		public ClassComponents.ActionComp Second
		{
			get
			{ return second; }
			set
			{ second = value; }
		}

		/// <summary>
		/// The Pair array is separate from first and second. The constructor and reset never fill
		/// it.
		/// </summary>
		public ClassComponents.ActionComp[] Pair
		{
			get
			{ return pair; }
			set
			{ pair = value; }
		}

		public double DescriptionScore
		{
			get
			{ return descriptionScore; }
			set
			{ descriptionScore = value; }
		}

		public double NormalCourseIDScore
		{
			get
			{ return normalCourseIDScore; }
			set
			{ normalCourseIDScore = value; }
		}

		public double MeanPairSimilarityScore
		{
			get
			{ return meanPairSimilarityScore; }
			set
			{ meanPairSimilarityScore = value; }
		}

		public bool IsMember(ClassComponents.ActionComp actComp)
		{
			if(actComp == first || actComp == second)
			{
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Order-independent: (a, b) equals (b, a). The exact GetType check makes an instance of a
		/// subclass unequal even when it has the same members.
		/// </summary>
		public override bool Equals(object compObject) 
		{
			if (compObject == null || GetType() != compObject.GetType())
			{
				return false;
			}
			else
			{
				ActionCompPair compPair = (ActionCompPair)compObject;

				if((compPair.First == First && compPair.Second == Second) ||
					(compPair.First == Second && compPair.Second == First))
				{
					return true;   
				}
				else return false;
			}
		}
		
		/// <summary>
		/// True when both slots hold the same element under ==, for example a pair built as (x, x).
		/// </summary>
		public bool SameActions()
		{
			if(First == Second)
			{
				return true;
			}
			else return false;
		}
	}
}
