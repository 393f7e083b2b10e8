namespace ClassComponents
{
    /// <summary>
    /// Summary description for ServiceReqComp.
    /// </summary>
    public class ServiceReqComp
    {
        /// <summary>
        /// Has no fields or methods; an instance carries only its type.
        /// </summary>
        public ServiceReqComp()
        {
        }
    }
}
