/*
 * Checks two deletion rules of the DBAccess classes against the database: an actor id reused after
 * a delete starts with no use case links of its own, and deleting a requirement also removes its
 * row in reqwithinuc.
 */
using System;
using Xunit;

namespace TelveVex.Tests
{
	// Rules of the DBAccess data classes that the screens rest on, against the program's database.
	public class DataRuleTests
	{
		[Fact]
		public void AnActorTakingADeletedActorsIdDoesNotInheritItsUseCase()
		{
			// uc falls in 20000..29999, and the reused actor is linked to uc + 1, so any row still
			// found under uc can only be a link left over from the deleted actor.
			int uc = new Random().Next(20000, 30000);
			var insert = new DBInsert_.DBInsert();
			int id = new DBSelect_.DBSelect().GetMaxActorID() + 1;
			insert.InsertActors(id, "Clerk");
			insert.InsertActorsWithinUC(uc, id);
			new DBDelete_.DBDelete().DeleteActor(id);
			insert.InsertActors(id, "Clerk");
			insert.InsertActorsWithinUC(uc + 1, id);
			Assert.Empty(new DBSelect_.DBSelect().GetAllActorsWithinUC(uc).Tables[0].Rows);
		}

		[Fact]
		public void DeletingARequirementDropsItsUseCaseLink()
		{
			int req = Convert.ToInt32(Site.Scalar("select coalesce(max(RequirementID), 0) + 1 from requirements"));
			Site.Sql("insert into requirements (RequirementID, Description) values (?, 'temporary')", req);
			new DBInsert_.DBInsert().InsertReqWithinUseCase(req, 1);
			new DBDelete_.DBDelete().DeleteRequirement(req);
			Assert.Equal(0L, Convert.ToInt64(Site.Scalar("select count(*) from reqwithinuc where RequirementID = ?", req)));
		}
	}
}
