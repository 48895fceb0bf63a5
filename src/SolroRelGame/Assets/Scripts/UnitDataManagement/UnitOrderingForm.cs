using SolroRel.Units;

namespace SolroRel.UnitDataManagement
{
    /// <summary>
    /// Struct defining the order requirements for a unit. Used to fill a pool of possible enemies. All units are ordered
    /// by rank, level, then faction in that order of priority. Rank and level are assumed to be default, but can be over
    /// ridden by setting these values in their respective constructors. Faction must always be set at construction.
    /// </summary>
    public struct UnitOrderingForm
    {
        #region Member Variables - Local Variables

        private bool _definedValues;

        #endregion

        #region Member Variables - Private Variables

        private Faction _faction;
        private int _level;

        private UnitRank _rank;
        private string _unitIdentifier;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor used to define a unit data file. Leavges all other values at default.
        /// </summary>
        /// <param name="unitIdentifier"></param>
        public UnitOrderingForm(string unitIdentifier)
        {
            _unitIdentifier = unitIdentifier;

            // Initializes all the selectors to default values so searched data produces no results.
            _rank = UnitRank.None;
            _faction = Faction.Player;
            _level = -1;

            _definedValues = true;
        }
        /// <summary>
        /// Constructor for ordering form by faction. Faction is the only required value.
        /// </summary>
        /// <param name="faction"></param>
        /// <param name="rank"></param>
        /// <param name="level"></param>
        public UnitOrderingForm(Faction faction, UnitRank rank = UnitRank.None, int level = -1)
        {
            _faction = faction;

            _rank = rank;
            _level = level;

            _unitIdentifier = string.Empty;
            _definedValues = true;
        }
        /// <summary>
        /// Constructor for ordering form by rank.
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="level"></param>
        public UnitOrderingForm(UnitRank rank, int level = -1)
        {
            _rank = rank;
            _level = level;

            // Initializes faction to default value so searched data will not return the incorrect value.
            _faction = Faction.Player;
            _unitIdentifier = string.Empty;

            _definedValues = true;
        }
        /// <summary>
        /// Constructor for ordering form by level.
        /// </summary>
        public UnitOrderingForm(int level)
        {
            _level = level;

            // Initializes faction to default value so searched data will not return the incorrect value.
            _faction = Faction.Player;
            _rank = UnitRank.None;
            _unitIdentifier = string.Empty;

            _definedValues = true;
        }

        #endregion

        #region Public Properties

        public Faction Faction
        {
            get { return _definedValues ? _faction : Faction.Player; }
        }
        public int Level
        {
            get { return _definedValues ? _level : -1; }
        }
        public UnitRank Rank
        {
            get { return _definedValues ? _rank : UnitRank.None; }
        }
        public string UnitIdentifier
        {
            get { return _definedValues ? _unitIdentifier : string.Empty; }
        }

        #endregion

    }

}
