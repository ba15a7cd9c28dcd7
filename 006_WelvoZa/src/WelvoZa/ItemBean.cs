/*
 * Abstract exposable data model that adds only a public name field.
 */
namespace WelvoZa
{
    [System.Serializable]
    public abstract class ItemBean : Exposable
    {
        public string name;
    }
}
