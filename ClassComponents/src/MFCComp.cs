/*
 * Declares a class with no state or behaviour beyond an empty constructor.
 */
using System.Web;

namespace ClassComponents
{
public class MFCComp {
    public MFCComp() {
    }
}
}
