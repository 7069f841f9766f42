namespace Tallenex.CommonInterfaces.DTO
{
	/// <summary>
	/// A property of the host model offered for mapping.
	/// </summary>
	public class PropertyViewModel
	{
		public string Name { get; set; }
		public string Guid { get; set; }
	}
}
