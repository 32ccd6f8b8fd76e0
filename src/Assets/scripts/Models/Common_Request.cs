using Models;

namespace Assets.scripts.Models
{
    /// <summary>
    /// The request most calls send: the access code, and after sign-in the retailer's token and
    /// the selected game.
    /// </summary>
    public class Common_Request : RequestBase
    {
        public int RetailerID { get; set; }
        public bool ShowAllDraw { get; set; }
        public int GameTypeID { get; set; }
        public int GameID { get; set; }
    }
}
