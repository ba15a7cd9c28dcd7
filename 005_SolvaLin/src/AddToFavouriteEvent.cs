/*
 * Event for adding a program to favourites, with the program id and location held in params.
 */
namespace SolvaLin
{
    public sealed class AddToFavouriteEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
        }

        public EventParams @params;
        public string type = "INTERACTION_ADD_TO_FAVOURITE";
    }
}
