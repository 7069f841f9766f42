/*
 * Text serializer contract the repositories use for their files.
 */
namespace Tallenex.Utilities.DataConversion
{
	public interface ISerializer
	{
		string Serialize<T>(T item);
		T Deserialize<T>(string text);
	}
}
