/*
 * Exposes the Tallenex BindableBase under the Ac namespace, adding nothing.
 */
namespace Ac.CommonInterfaces.BaseClasses
{
	public class BindableBase : Tallenex.CommonInterfaces.BaseClasses.BindableBase
	{
	}
}
