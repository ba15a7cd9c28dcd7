/*
 * Names three request body formats: JSON, XML and form data.
 */
namespace ZalteRia
{
    public enum ContentType
    {
        Json,
        XML,
        Form
    }
}
