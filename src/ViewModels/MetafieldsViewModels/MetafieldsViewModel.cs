/*
 * Keeps the metafield entries shown for the selected class and ties each entry to a stored value
 * configuration. ClassChanged rebuilds the entries from the class's metafields, handing each one
 * the property list last passed to UpdateProperties. It then loads or creates the configuration
 * keyed by the class's ConfigGUID and applies each entry's saved selection through
 * BindActiveConfig. SaveCurrentConfig writes the entries' configurations back through the
 * repository. The remaining methods query or clear validation on the current entries.
 */
using Tallenex.Bimaxon.Models.ClassifierAPIAdapterImplementation;
using Tallenex.Bimaxon.Models.DTO.MetafieldsPersistanceClasses;
using Tallenex.Bimaxon.UI.Factories;
using Tallenex.CollectionExtensions;
using Tallenex.CommonInterfaces.BaseClasses;
using Tallenex.CommonInterfaces.DTO;
using Tallenex.InfiniBim.ClassifierAPI;
using Tallenex.InfiniBim.ClassifierAPI.Dto;
using Tallenex.InfiniBim.ClassifierAPI.DTO;
using Tallenex.InfiniBim.ClassifierAPI.Exceptions;
using Tallenex.Utilities.DataConversion;
using Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using static Tallenex.Utilities.CollectionUtils;

namespace Tallenex.Bimaxon.UI.ViewModels.MetafieldsViewModels
{
    public class MetafieldsViewModel : BindableBase
    {
        private ObservableCollection<MetafieldEntryViewModel> _metafieldItems = new ObservableCollection<MetafieldEntryViewModel>();
        private bool _collectionIsEmpty = true;
        /// <summary>
        /// Passed to each entry only when ClassChanged creates it, so it must be set before a class
        /// is selected for the entries to receive it.
        /// </summary>
        public Api ApiClassifier { get; set; }
        public ConfigurationsRepository<MetafieldsValueConfiguration> Repository
        {
            get => _repository;
            set => SetProperty(ref _repository, value);
        }
        public bool WriteMetafields
        {
            get => _writeMetafields;
            set
            {
                // Copying the flag into the active configuration lets a toggle persist on the next
                // SaveCurrentConfig; with no configuration yet, only the property changes.
                SetProperty(ref _writeMetafields, value);
                if(_currentConfig is not null)
                    _currentConfig.WriteMetafields = _writeMetafields;
            }
        }
        private ConfigurationsRepository<MetafieldsValueConfiguration> _repository;
        private List<PropertyViewModel> _properties;
        private IEventAggregator _eventAggregator;
        private ISerializer _serializer;
        private MetafieldsValueConfiguration _currentConfig;
        private bool _writeMetafields;

        public MetafieldsViewModel(IEventAggregator eventAggregator, ISerializer serializer, ConfigurationsRepository<MetafieldsValueConfiguration> repository)
        {
            _eventAggregator = eventAggregator;
            _serializer = serializer;
            Repository = repository;
        }

        public ObservableCollection<MetafieldEntryViewModel> MetafieldItems
        {
            get => _metafieldItems;
            set => SetProperty(ref _metafieldItems, value);
        }
        public bool CollectionIsEmpty
        {
            get => _collectionIsEmpty;
            set => SetProperty(ref _collectionIsEmpty, value);
        }

        public void UpdateProperties(IEnumerable<PropertyViewModel> properties)
        {
            try
            {
                // The cached copy is what ClassChanged hands to entries it creates later, while
                // existing entries get the incoming sequence directly; a null argument clears the
                // cache, and any exception is swallowed without feedback.
                _properties = properties is not null ? properties.ToList() : null;
                if (MetafieldItems.Count > 0)
                {
                    foreach (var metafieldItem in MetafieldItems)
                    {
                        metafieldItem.UpdateProperties(properties);
                    }
                }
            }
            catch
            {

            }
        }
        
        public void ClassChanged(ClassDto selectedClass)
        {
            // With a null class or null Metafields, the list stays empty and is reported as such.
            // A null class also leaves the previous configuration active.
            CollectionIsEmpty = true;
            MetafieldItems.Clear();
            if (selectedClass?.Metafields is not null)
            {
                foreach (var metafield in selectedClass.Metafields)
                {
                    MetafieldItems.Add(new MetafieldEntryViewModel(_eventAggregator, ApiClassifier, _serializer, metafield, _properties));
                }
            }
            if (selectedClass is not null)
            {
                // On a miss, a non-default configuration named after the GUID is created and added
                // to the repository right away, before any save.
                _currentConfig = _repository.GetConfig(selectedClass.ConfigGUID);
                if (_currentConfig is null)
                {
                    _currentConfig = new MetafieldsValueConfiguration { GUID = selectedClass.ConfigGUID, ConfigurationName = selectedClass.ConfigGUID, IsDefaultConfiguration = false };
                    _repository.AddItem(_currentConfig);
                }
                BindActiveConfig(_currentConfig);
            }
            CollectionIsEmpty = MetafieldItems.Count == 0;
        }
        private void BindActiveConfig(MetafieldsValueConfiguration config)
        {
            _currentConfig = config;
            // Assigning through the property rather than the field raises change notification, and
            // its write-back targets the same configuration, so it has no further effect.
            WriteMetafields = config.WriteMetafields;

            foreach (var metafieldEntry in _metafieldItems)
            {
                // Each shown entry is matched to its stored mapping by GUID, and a missing mapping
                // is added as an empty one. The second lookup then returns that stored instance.
                // When Items is null, nothing is added and the entry receives null.
                var entryConfig = _currentConfig?.Items?.Find(x => x.MetafielGUID == metafieldEntry.GUID);
                if (entryConfig is null)
                {
                    entryConfig = new MetafieldEntryConfiguration { MetafielGUID = metafieldEntry.GUID };
                    _currentConfig?.Items?.Add(entryConfig);
                }
                metafieldEntry.SetSelectionByConfig(_currentConfig?.Items?.Find(x => x.MetafielGUID == metafieldEntry.GUID));
            }
        }
        /// <summary>
        /// Items is replaced wholesale by each entry's EntryConfig, so the saved mapping set always
        /// equals the entries currently shown.
        /// </summary>
        public bool SaveCurrentConfig()
        {
            try
            {
                // Items is rebuilt from the current entries, so mappings for metafields not shown
                // in this class are dropped on save. Any failure, including a null config when no
                // class was selected, returns false and nothing is saved.
                _currentConfig.Items.Clear();
                foreach (var metafieldEntry in _metafieldItems)
                {
                    _currentConfig.Items.Add(metafieldEntry.EntryConfig);
                }
                _repository.SaveConfig(_currentConfig);
                return true;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Returns true when any entry's selected property name appears in the list. For example,
        /// ["Width"] with one entry whose SelectedProperty.Name is "Width" gives true. A null or
        /// empty list, no entries, or an exception gives false.
        /// </summary>
        public bool AnySelectedPropertySame(List<string> properties)
        {
            try
            {
                if (!IsNullOrEmptyIList(properties) && !IsNullOrEmptyIList(_metafieldItems))
                {
                    // A selected property matches by Name. The additional property is checked only
                    // when nothing matched and at least one metafield is of type Table. An entry
                    // with no SelectedProperty matches nothing.
                    var any = _metafieldItems.Any(x => properties.Any(p => x.SelectedProperty?.Name == p));
                    if (!any)
                    {
                        if (_metafieldItems.Any(mf => mf.Metafield.MetafieldType == TableMetafieldType.Table))
                            any = _metafieldItems.Any(x => properties.Any(p => x.SelectedPropertyAdditional?.Name == p));
                    }
                    return any;
                }         
            }
            catch
            {

            }
            return false;
        }
        /// <summary>
        /// Same two-step check as AnySelectedPropertySame, but it compares property Guid values
        /// instead of names, including the additional-property step for Table metafields.
        /// </summary>
        public bool AnySelectedPropertySameByGuid(List<string> guids)
        {
            try
            {
                if (!IsNullOrEmptyIList(guids) && !IsNullOrEmptyIList(_metafieldItems))
                {
                    var any = _metafieldItems.Any(x => guids.Any(p => x.SelectedProperty?.Guid == p));
                    if (!any)
                    {
                        if (_metafieldItems.Any(mf => mf.Metafield.MetafieldType == TableMetafieldType.Table))
                            any = _metafieldItems.Any(x => guids.Any(p => x.SelectedPropertyAdditional?.Guid == p));
                    }
                    return any;
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Calls each entry's own removal; an empty or null collection is skipped.
        /// </summary>
        public void RemoveErrorValidationForSelectedProperty()
        {
            if (MetafieldItems != null && MetafieldItems.Count > 0)
            {
                MetafieldItems.ForEachExt(x => x.RemoveErrorValidationForSelectedProperty());
            }
        }

        /// <summary>
        /// Same as the method above, but it clears validation on each entry's additional property
        /// selection instead.
        /// </summary>
        public void RemoveErrorValidationForSelectedPropertyAdditional()
        {
            if (MetafieldItems != null && MetafieldItems.Count > 0)
            {
                MetafieldItems.ForEachExt(x => x.RemoveErrorValidationForSelectedPropertyAdditional());
            }
        }
    }
}
