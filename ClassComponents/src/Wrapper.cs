namespace ClassComponents
{
	/// <summary>
	/// Summary description for Wrapper.
	/// </summary>
	public abstract class Wrapper
	{
        
        /// <summary>
        /// Every new subclass instance starts at UNDEFINED_ID (-1) until ID is set; the setter
        /// accepts any int, DEFAULT_ID included.
        /// </summary>
        private int id = UNDEFINED_ID;

        // Undefined ID
        public const int UNDEFINED_ID = -1;

        // Default ID
        public const int DEFAULT_ID = 1;

		protected Wrapper()
		{
		}

        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
    }
}
