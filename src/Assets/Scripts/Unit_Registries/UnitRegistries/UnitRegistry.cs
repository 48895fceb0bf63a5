/*
 * Generic base for singleton registries of unit assets in Resources. At construction it indexes
 * every summary asset in a subclass-named folder by identifier. On request it loads the full unit
 * data asset from a path the subclass builds from a summary. Subclasses supply the two folder
 * paths and the file-name rule.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CharacterData;
using ReusableScripts.Generic;
using UnityEngine;

namespace Unit.Registry
{
    public abstract class UnitRegistry<T, SummaryDataType, UnitDataType, UnitDataInterface, UnitSummaryInterface> : Singleton<T>
        where T : class, new()
        where SummaryDataType : ScriptableObject, IEditorUnit, UnitSummaryInterface
        where UnitDataType : UnitData, UnitDataInterface
        where UnitDataInterface : IUnitData
        where UnitSummaryInterface : ISummaryData
    {
        /// <summary>
        /// Keyed by each summary's Identifier, and filled once by PopulateUnitSummaries.
        /// </summary>
        protected Dictionary<string , SummaryDataType> _units;

        public abstract string UnitDataFolderPath { get; }

        public abstract string UnitSummaryFolderPath { get; }

        protected UnitRegistry()
        {
            // Reads the abstract folder path from the base constructor, so overrides must not rely
            // on state that a subclass constructor sets.
            PopulateUnitSummaries();
        }

        public ReadOnlyCollection< UnitSummaryInterface > UnitSummaries
        {
            // Builds a fresh list on every call.
            get { return _units.Values.Cast<UnitSummaryInterface>().ToList().AsReadOnly(); }
        }

        public UnitDataInterface GetUnitData( UnitSummaryInterface unitSummary )
        {
            // Throws KeyNotFoundException for a summary whose identifier was not indexed.
            ValidateUniqueIdentifierIsInDictionary( unitSummary.Identifier );
            // Frees assets that nothing references before loading the next unit's data.
            UnityEngine.Resources.UnloadUnusedAssets();
            // Returns null if no asset of this type sits at the built path.
            return Resources.Load<UnitDataType>( string.Format( "{0}/{1}" , UnitDataFolderPath , GenerateFileName( unitSummary ) ) );
        }

        public UnitDataInterface GetUnitData( string identifier )
        {
            // Indexing throws KeyNotFoundException for an unknown identifier before the validating
            // overload is reached.
            return GetUnitData( _units[identifier] );
        }

        protected abstract string GenerateFileName( UnitSummaryInterface unitSummary );

        protected void PopulateUnitSummaries()
        {
            _units = new Dictionary<string , SummaryDataType>();
            SummaryDataType[] listOfSummaries = Resources.LoadAll<SummaryDataType>( UnitSummaryFolderPath );
            for ( int i = 0 ; i < listOfSummaries.Length ; i++ )
            {
                UnitSummaryInterface curUnitSummary = listOfSummaries[i];
                // Dictionary.Add throws if two summaries share an identifier, so identifiers must
                // be unique within the folder.
                _units.Add( curUnitSummary.Identifier , listOfSummaries[i] );
            }
        }

        protected void ValidateUniqueIdentifierIsInDictionary( string identifier )
        {
            if ( !_units.Keys.Contains( identifier ) )
            {
                throw new KeyNotFoundException(
                    string.Format(
                                  "There was no unit summary with a matching identifier found in the list of all unit ID's. Unit ID passed in: {0}" ,
                                  identifier ) );
            }
        }
    }
}
