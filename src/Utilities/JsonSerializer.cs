/*
 * Implements the serializer contract with System.Text.Json and its default options.
 */
namespace Tallenex.Utilities.DataConversion
{
	public class JsonSerializer : ISerializer
	{
		public string Serialize<T>(T item)
		{
			return System.Text.Json.JsonSerializer.Serialize(item);
		}

		public T Deserialize<T>(string text)
		{
			return System.Text.Json.JsonSerializer.Deserialize<T>(text);
		}
	}
}
