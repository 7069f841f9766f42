/*
 * View model of one metafield's row: it offers a list of properties, holds the selected property
 * and additional property, and persists the choice as GUIDs in a MetafieldEntryConfiguration. The
 * selection setters write GUIDs into that configuration; SetSelectionByConfig and UpdateProperties
 * go the other way, finding the properties by GUID. After every change Validate rebuilds the
 * errors: a property is always required, and a Table metafield also needs the additional one.
 */
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using Tallenex.Bimaxon.Models.DTO.MetafieldsPersistanceClasses;
using Tallenex.CommonInterfaces.BaseClasses;
using Tallenex.CommonInterfaces.DTO;
using Tallenex.InfiniBim.ClassifierAPI;
using Tallenex.InfiniBim.ClassifierAPI.DTO;
using Tallenex.Utilities.DataConversion;

namespace Tallenex.Bimaxon.UI.ViewModels.MetafieldsViewModels
{
    /// <summary>
    /// One metafield of the selected class and the properties mapped to it.
    /// </summary>
    public class MetafieldEntryViewModel : ViewModelBaseWithUIValidation
    {
        private List<PropertyViewModel> _properties;
        private PropertyViewModel _selectedProperty;
        private PropertyViewModel _selectedPropertyAdditional;

        public MetafieldEntryViewModel(IEventAggregator eventAggregator, Api api, ISerializer serializer, MetafieldDto metafield, List<PropertyViewModel> properties)
        {
            Metafield = metafield;
            _properties = properties;
            // A new entry starts unmapped, so Validate reports the missing property at once.
            EntryConfig = new MetafieldEntryConfiguration { MetafielGUID = metafield.Guid };
            Validate();
        }

        public MetafieldDto Metafield { get; }
        public string GUID => Metafield.Guid;
        public MetafieldEntryConfiguration EntryConfig { get; private set; }

        public List<PropertyViewModel> Properties
        {
            get => _properties;
            set => SetProperty(ref _properties, value);
        }

        public PropertyViewModel SelectedProperty
        {
            get => _selectedProperty;
            set
            {
                // The GUID and the errors update even when SetProperty found the same value and
                // returned false.
                SetProperty(ref _selectedProperty, value);
                EntryConfig.PropertyGuid = value?.Guid;
                Validate();
            }
        }

        public PropertyViewModel SelectedPropertyAdditional
        {
            get => _selectedPropertyAdditional;
            set
            {
                SetProperty(ref _selectedPropertyAdditional, value);
                EntryConfig.PropertyAdditionalGuid = value?.Guid;
                Validate();
            }
        }

        public void UpdateProperties(IEnumerable<PropertyViewModel> properties)
        {
            // The combo boxes may clear their selection when the list changes, so the Guids are
            // kept aside and the selection is made again from them.
            var propertyGuid = EntryConfig.PropertyGuid;
            var propertyAdditionalGuid = EntryConfig.PropertyAdditionalGuid;
            // A null list leaves Properties null, so both lookups below give null and the
            // selections clear while the GUIDs stay.
            Properties = properties?.ToList();
            EntryConfig.PropertyGuid = propertyGuid;
            EntryConfig.PropertyAdditionalGuid = propertyAdditionalGuid;
            SetSelectionByConfig(EntryConfig);
        }

        /// <summary>
        /// Binds the entry to a saved mapping and selects its properties; the saved Guids are kept
        /// even when the properties are not offered. Null keeps the current mapping.
        /// </summary>
        public void SetSelectionByConfig(MetafieldEntryConfiguration config)
        {
            // The object itself is kept, so later selections write their GUIDs into the caller's
            // configuration.
            EntryConfig = config ?? EntryConfig;
            // The field is set directly rather than through the setter so that a failed lookup
            // does not null the GUID: a saved "depth" with only width, height and material offered
            // leaves SelectedProperty null and PropertyGuid "depth".
            SetProperty(ref _selectedProperty, _properties?.Find(x => x.Guid == EntryConfig.PropertyGuid), nameof(SelectedProperty));
            SetProperty(ref _selectedPropertyAdditional, _properties?.Find(x => x.Guid == EntryConfig.PropertyAdditionalGuid), nameof(SelectedPropertyAdditional));
            Validate();
        }

        public void RemoveErrorValidationForSelectedProperty()
        {
            ClearErrors(nameof(SelectedProperty));
        }

        public void RemoveErrorValidationForSelectedPropertyAdditional()
        {
            ClearErrors(nameof(SelectedPropertyAdditional));
        }

        private void Validate()
        {
            // Clearing before checking means an error that still holds is removed and added again,
            // raising ErrorsChanged twice.
            RemoveErrorValidationForSelectedProperty();
            if (SelectedProperty == null)
                AddError(nameof(SelectedProperty), "Select a property.");
            RemoveErrorValidationForSelectedPropertyAdditional();
            // With nothing selected, a Table metafield gets both errors and a Simple one only the
            // property error.
            if (Metafield.MetafieldType == TableMetafieldType.Table && SelectedPropertyAdditional == null)
                AddError(nameof(SelectedPropertyAdditional), "Select an additional property.");
        }
    }
}
