/*
 * Holds one user's login and profile details: first and last name, user name, password, a database
 * string and a numeric user level. Values are stored exactly as given, with no checks.
 */
namespace ClassComponents
{
    /// <summary>
    /// Summary description for User.
    /// </summary>
    public class User
    {
        
        private string firstName;
        private string lastName;
        private string userName;
        /// <summary>
        /// Kept as an ordinary string and returned by the getter exactly as stored.
        /// </summary>
        private string password;
        /// <summary>
        /// A free-form string; nothing here connects it to CDataService, which always opens its own
        /// fixed data source.
        /// </summary>
        private string database;
        /// <summary>
        /// Zero until set; nothing here limits its range.
        /// </summary>
        private int userLevel;

        public User()
        {
            
        }

        public string FirstName
        {
            get
            {
                return firstName;
            }
            set
            {
                firstName = value;
            }
        }
        public string LastName
        {
            get
            {
                return lastName;
            }
            set
            {
                lastName = value;
            }

        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }

        }
        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }

        }

        public string Database
        {
            get
            {
                return database;
            }
            set
            {
                database = value;
            }

        }

        public int UserLevel
        {
            get
            {
                return userLevel;
            }
            set
            {
                userLevel = value;
            }
        }
    }
}
