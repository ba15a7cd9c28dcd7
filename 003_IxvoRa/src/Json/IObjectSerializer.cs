/*
 * Contract for turning any object into a string and reading a typed object back.
 */
namespace IxvoRa.Json
{
    public interface IObjectSerializer
    {

        string Serialize<T>(T obj);

        T Deserialize<T>(string content);
    }
}
