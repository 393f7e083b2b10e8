/*
 * Holds a name and a type string for one object, both null until set. Inside this namespace the
 * name Object refers to this class, so System.Object must be written as the object keyword or
 * fully qualified.
 */
using System;

namespace ClassComponents
{
	/// <summary>
	/// Summary description for Object.
	/// </summary>
	public class Object
	{
        private string objName;
        private string objType;

        public Object()
        {
        }

        public string ObjName
        {
            get
            {
                return objName;
            }
            set
            {
                objName = value;
            }

        }

        public string ObjType
        {
            get
            {
                return objType;
            }
            set
            {
                objType = value;
            }

        }
    }
}
