namespace Models
{
    /// <summary>
    /// Fields every request to the server carries.
    /// </summary>
    public class RequestBase
    {
        public string AccessCode { get; set; }
        public string AuthToken { get; set; }
    }
}
