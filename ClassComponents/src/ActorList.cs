
/*
 * Keeps actors in the inherited wrapper list, passing adds, removals and lookups through to the
 * protected base members.
 */
namespace ClassComponents
{
	public class ActorList : WrapperList
	{
		public ActorList()
		{}
		//----------------------------------------------------------------------
		public void addActor(Actor actor)
		{
			Add(actor);
		}
		
		//----------------------------------------------------------------------
		// remove the actor that is at the index position
		public void removeActor(int index)
		{
			Remove(index);
		}

		//----------------------------------------------------------------------
		public Actor getActor(int index)
		{
			// Get yields null for an index at or past the list's end, and that null passes back
			// unchanged.
			Wrapper tempWrapper = Get(index);
			Actor tempActor = null;
			if (tempWrapper != null)
			{
				tempActor = (Actor) tempWrapper;
			}
			return tempActor;
		}
	}
}
