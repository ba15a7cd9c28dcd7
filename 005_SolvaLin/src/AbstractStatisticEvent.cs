/*
 * Base of the event classes: the constructor fills eventTs with
 * MethodUtils.GetTimeStampMiliseconds() as a string.
 */
using IxvoRa.Method;

namespace SolvaLin
{
    [System.Serializable]
    public abstract class AbstractStatisticEvent
    {
        public string eventTs;

        internal AbstractStatisticEvent()
        {
            this.eventTs = MethodUtils.GetTimeStampMiliseconds().ToString();
        }
    }
}
