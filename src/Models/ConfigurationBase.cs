/*
 * Fields shared by saved configurations: an identifier, a name and a default flag.
 */
namespace Tallenex.Bimaxon.Models.ClassifierAPIAdapterImplementation
{
	public class ConfigurationBase
	{
		public string GUID { get; set; }
		public string ConfigurationName { get; set; }
		public bool IsDefaultConfiguration { get; set; }
	}
}
