/*
 * The persisted mapping of one class: a write flag and one entry per metafield, tying the
 * metafield's GUID to a property GUID and an optional additional property GUID.
 */
using System.Collections.Generic;
using Tallenex.Bimaxon.Models.ClassifierAPIAdapterImplementation;

namespace Tallenex.Bimaxon.Models.DTO.MetafieldsPersistanceClasses
{
	/// <summary>
	/// The saved mapping of one class: its metafields to properties.
	/// </summary>
	public class MetafieldsValueConfiguration : ConfigurationBase
	{
		public bool WriteMetafields { get; set; }
		public List<MetafieldEntryConfiguration> Items { get; set; } = new List<MetafieldEntryConfiguration>();
	}

	public class MetafieldEntryConfiguration
	{
		public string MetafielGUID { get; set; }
		public string PropertyGuid { get; set; }
		public string PropertyAdditionalGuid { get; set; }
	}
}
