/*
 * Marker type that names the ABP localization resource "Dispatcher" through its attribute.
 */
using Volo.Abp.Localization;

namespace Works.Dispatcher.Localization;

[LocalizationResourceName("Dispatcher")]
public class DispatcherResource
{
}
