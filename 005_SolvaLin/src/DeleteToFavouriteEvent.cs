/*
 * Event for removing a program from favourites, with the program id and location held in params.
 */
namespace SolvaLin
{
    public sealed class DeleteToFavouriteEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            public string location;
        }

        public EventParams @params;
        public string type = "INTERACTION_DEL_TO_FAVOURITE";
    }
}
