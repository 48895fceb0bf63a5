/*
 * Holds an area-of-effect shape as a list of AreaEffectPoint offsets, each with a damage modifier.
 * A pattern can be built empty, as the single origin tile, or from loaded tile data. The Points
 * property hands out a new list each time, so callers cannot add or remove entries in the stored
 * list. Separately, the static GetPattern maps an AreaEffectType to a freshly built list of
 * GridPoint offsets around the aimed square, and any type without its own case falls back to the
 * origin alone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SolroRel.Units;

namespace SolroRel.Abilities
{
    /// <summary>
    /// <code>Area Effect Pattern</code> provides static references and construction methods for all AreaEffectTypes.
    /// It can also construct to IAreaEffectPattern instances from AreaEffectTypes, or IAreaEffectData.
    /// Most importantly, it is a container for a centered set of <code>AreaEffectPoint</code> instances.
    /// </summary>
    public class AreaEffectPattern : IAreaEffectPattern
    {
        //******//

        protected string patternName = "Area Effect Pattern";
        /// <summary>
        /// Starts as an empty list, so the parameterless constructor and Single can add to it
        /// directly without creating one first.
        /// </summary>
        protected List<AreaEffectPoint> areaEffectPoints = new List<AreaEffectPoint>();

        //******//

        #region PUBLIC_CONSTRUCTORS

        /// <summary>
        /// Creates an empty Area Effect Pattern.
        /// </summary>
        public AreaEffectPattern() { }

        /// <summary>
        /// Creates a set of <code>AreaEffectPoint</code> from a an instance of IAreaEffectData.
        /// </summary>
        public AreaEffectPattern( CharacterData.AreaEffect.IAreaEffectData areaEffectData )
        {
            // Replaces the list the field initializer already made, so a pattern built from data
            // holds only the points from its tile data.
            areaEffectPoints = new List<AreaEffectPoint>();
            // Tiles are added in the order TileData yields them, and duplicate locations in the
            // data become duplicate points.
            foreach( CharacterData.AreaEffect.AreaEffectTileData tileData in areaEffectData.TileData )
            {
                // Local tile positions are cast to int, which truncates toward zero: a location of
                // (1.7, -0.4) becomes point (1, 0).
                areaEffectPoints.Add( new AreaEffectPoint( (int)tileData.LocalTileLocation.x, (int)tileData.LocalTileLocation.y, tileData.DamageModifier ) );
            }
        }
        #endregion //PUBLIC_CONSTRUCTORS

        //******//

        #region PUBLIC_STATIC_PROPERTIES

        /// <summary>
        /// The unique name of this Area Effect Pattern.
        /// </summary>
        public string Name
        {
            // None of the constructors here assign patternName, so instances they build report the
            // default name.
            get { return patternName; }
        }


        /// <summary>
        /// The <code>List<AreaEffectPoint></code> of this Area Effect Pattern.
        /// </summary>
        public List<AreaEffectPoint> Points
        {
            // A new list is built on every read: adding or removing entries on the result leaves
            // the pattern unchanged, and each read allocates.
            get
            {
                // Copy the list, so the original isn't changed.
                return new List<AreaEffectPoint>( areaEffectPoints );
            }
        }


        /// <summary>
        /// Gives the AreaEffectPattern of a single tile, with relative damage modifier of 0.
        /// </summary>
        public static AreaEffectPattern Single
        {
            // Creates a new pattern on every access, so two callers never receive the same
            // instance.
            get
            {
                AreaEffectPattern pattern = new AreaEffectPattern();
                // The origin offset (0, 0) with a modifier of 0 makes this a one-tile pattern.
                pattern.areaEffectPoints.Add( new AreaEffectPoint( 0, 0, 0 ) );
                return pattern;
            }
        }
        #endregion //PUBLIC_STATIC_PROPERTIES

        //******//

        #region PUBLIC_STATIC_METHODS

        /// <summary>
        /// Converts the enumerated AreaEffectType into a set of <code>GridPoints</code>.
        /// </summary>
        public static List<GridPoint> GetPattern( AreaEffectType areaEffect )
        {
            // This empty list is always replaced, since every case, including default, assigns a
            // new one.
            List<GridPoint> areaEffectPattern = new List<GridPoint>();

            // Offsets are relative to the aimed square, with x and y as grid columns and rows.
            // Shapes are listed in fixed orientations and nothing here rotates them.
            switch( areaEffect )
            {
                //Define AOE "Shapes" for specific targeting
                default:
                    // Any value without its own case, including one added to the enum later, gets
                    // the same origin-only shape as Single.
                    areaEffectPattern = new List<GridPoint> { 	new GridPoint(0, 0) };
                    break;

                case AreaEffectType.Single:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 0) };
                    break;

                // Burst1 is the full 3 by 3 block around the origin: nine points, origin included.
                case AreaEffectType.Burst1:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 0), 
                                                                new GridPoint(1, 0),
                                                                new GridPoint(-1, 0),
                                                                new GridPoint(0, 1),
                                                                new GridPoint(1, 1),
                                                                new GridPoint(-1, 1),
                                                                new GridPoint(0, -1),
                                                                new GridPoint(1, -1),
                                                                new GridPoint(-1, -1) };
                    break;

                // Cross1 is the four orthogonal neighbours only; the origin itself is not part of
                // the shape.
                case AreaEffectType.Cross1:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(1, 0),
                                                                new GridPoint(-1, 0),
                                                                new GridPoint(0, 1),
                                                                new GridPoint(0, -1) };
                    break;

                // Cross2 extends each arm of the cross to length 2, giving eight points, and again
                // leaves out the origin.
                case AreaEffectType.Cross2:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(1, 0),
                                                                new GridPoint(2, 0),
                                                                new GridPoint(-1, 0),
                                                                new GridPoint(-2, 0),
                                                                new GridPoint(0, 1),
                                                                new GridPoint(0, 2),
                                                                new GridPoint(0, -1),
                                                                new GridPoint(0, -2) };
                    break;

                // Lance shapes are straight lines along +y that start one square from the origin;
                // Lance2 covers (0,1) and (0,2).
                case AreaEffectType.Lance2:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 1),    
                                                                new GridPoint(0, 2) };
                    break;

                // Lance3 adds (0,3), giving three squares in the line.
                case AreaEffectType.Lance3:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 1),    
                                                                new GridPoint(0, 2),	    
                                                                new GridPoint(0, 3) };
                    break;

                // Lance5 covers y = 1 to 5, giving five squares.
                case AreaEffectType.Lance5:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 1),    
                                                                new GridPoint(0, 2),	    
                                                                new GridPoint(0, 3),	    
                                                                new GridPoint(0, 4),	    
                                                                new GridPoint(0, 5) };
                    break;

                // Sweep1 is a row of three squares at y = 1, centred on x = 0.
                case AreaEffectType.Sweep1:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 1),
                                                                new GridPoint(-1, 1),
                                                                new GridPoint(1, 1) };
                    break;

                // Sweep2 stacks two such rows, at y = 1 and y = 2, for six points.
                case AreaEffectType.Sweep2:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 1),
                                                                new GridPoint(-1, 1),
                                                                new GridPoint(1, 1),    
                                                                new GridPoint(0, 2),	    
                                                                new GridPoint(-1, 2),   
                                                                new GridPoint(1, 2) };
                    break;

                // Sweep3 stacks three rows, y = 1 to 3, for nine points; the origin row is never
                // included in any sweep.
                case AreaEffectType.Sweep3:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 1),    
                                                                new GridPoint(-1, 1),   
                                                                new GridPoint(1, 1),    
                                                                new GridPoint(0, 2),	    
                                                                new GridPoint(-1, 2),   
                                                                new GridPoint(1, 2),    
                                                                new GridPoint(0, 3),	    
                                                                new GridPoint(-1, 3),   
                                                                new GridPoint(1, 3) };
                    break;

                // Wave1 lists the same nine points as Burst1, the 3 by 3 block with the origin.
                case AreaEffectType.Wave1:
                    areaEffectPattern = new List<GridPoint> {	new GridPoint(0, 0),
                                                                new GridPoint(1, 0),
                                                                new GridPoint(-1, 0),
                                                                new GridPoint(0, 1),
                                                                new GridPoint(1, 1),
                                                                new GridPoint(-1, 1),
                                                                new GridPoint(0, -1),
                                                                new GridPoint(1, -1),
                                                                new GridPoint(-1, -1) };
                    break;

                // Wave2 is the complete 5 by 5 block from -2 to 2 on both axes: the nine inner
                // points, six more at y = ±2, then five each at x = 2 and x = -2, giving 25 in
                // all.
                case AreaEffectType.Wave2:
                    areaEffectPattern = new List<GridPoint> {   new GridPoint(0, 0),
                                                                new GridPoint(1, 0),
                                                                new GridPoint(-1, 0),
                                                                new GridPoint(0, 1),
                                                                new GridPoint(1, 1),
                                                                new GridPoint(-1, 1),
                                                                new GridPoint(0, -1),
                                                                new GridPoint(1, -1),
                                                                new GridPoint(-1, -1),  
                                                                new GridPoint(0, 2),
                                                                new GridPoint(0, -2),
                                                                new GridPoint(1, 2),
                                                                new GridPoint(1, -2),
                                                                new GridPoint(-1, 2),
                                                                new GridPoint(-1, -2),  
                                                                new GridPoint(2, 0),
                                                                new GridPoint(2, 1),
                                                                new GridPoint(2, -1),
                                                                new GridPoint(2, 2),
                                                                new GridPoint(2, -2),  
                                                                new GridPoint(-2, 0),
                                                                new GridPoint(-2, 1),
                                                                new GridPoint(-2, -1),
                                                                new GridPoint(-2, 2),
                                                                new GridPoint(-2, -2) };
                    break;

            }

            // Callers receive a new list on every call, so changing it does not affect later
            // calls.
            return areaEffectPattern;
        }
        #endregion //PUBLIC_STATIC_METHODS
    } // End of AreaEffectPattern : IAreaEffectPattern
} //End of namespace SolroRel.Abilities
