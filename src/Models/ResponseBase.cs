namespace Models
{
    /// <summary>
    /// Fields every server response carries.
    /// </summary>
    public class ResponseBase
    {
        public int ID { get; set; }
        public bool Status { get; set; }
        public string Message { get; set; }
    }
}
