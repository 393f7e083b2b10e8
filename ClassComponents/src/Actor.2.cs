/*
 * Plain serializable record of one actor: its name, category, type and problem statement, plus the
 * int IDs that link it to a use case and a work package. UseCase.Actors holds a list of these.
 */
namespace ClassComponents{
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// [Serializable] allows .NET runtime serialization. Every field is a string or an int, both of
/// which the runtime can serialize, so no extra handling is needed.
/// </summary>
[Serializable()]
public class Actor
{
	private string actorName;
	private int actorID;
	private int ucid;
	private int workpackageID;
	private string category;
	private string type;
	private string ucinvolved;
	private string problemStmt;
	
	public Actor()
	{
	}
	
	/// <summary>
	/// AID reads and writes the actorID field.
	/// </summary>
	public int AID{
		get { return actorID; }
		set { actorID=value; }
	}
	public int UCID{
		get { return ucid; }
		set { ucid=value; }
	}
	public int WorkpackageID{
		get { return workpackageID; }
		set { workpackageID=value; }
	}
	public string ActorName{
		get { return actorName; }
		set { actorName=value; }
	}
	
	public string Category{
		get { return category; }
		set { category=value; }
	}
	public string Type{
		get { return type; }
		set { type=value; }
	}
	public string UCInvolved{
		get { return ucinvolved; }
		set { ucinvolved=value; }
	}
	
	public string ProblemStmt{
		get { return problemStmt; }
		set { problemStmt=value;}
	}
	
}

}
