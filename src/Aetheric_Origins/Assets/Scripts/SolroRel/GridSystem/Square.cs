#region Header
using System;
using UnityEngine;
#endregion Header

/// <summary>
/// Contains the <see cref="Square"/> class
/// </summary>
namespace SolroRel.GridSystem
{
    /// <summary>
    /// A logical representation of a square in game
    /// This is used throughout the code to represent a square and not
    /// a pure GameObject, this class is abstracted from its physical presence so it can support
    /// different types of squares, where some squares might not be represented by visible GameObjects
    /// </summary>
    [Serializable]
    public class Square : ISquare
    {
        #region Protected Variables
        // Serialized
        /// <summary>
        /// Serialized; The <see cref="SquareType"/> of this instance
        /// </summary>
        [SerializeField] protected SquareType type;
        /// <summary>
        /// Serialized; The <see cref="GridPoint"/> of this instance
        /// </summary>
        [SerializeField] protected GridPoint gridPoint = GridPoint.zero;
        #endregion
        #region IMPLEMENTAIONS
        #region CONSTRUCTORS
        /// <summary>
        /// Public, Default Constructor, Parameterless
        /// </summary>
        public Square() { }

        /// <summary>
        /// Public, Constructor, 
        /// </summary>
        /// <param name="x">Somewhere between <see cref="int.MinValue"/> and <see cref="int.MaxValue"/></param>
        /// <param name="y">Somewhere between <see cref="int.MinValue"/> and <see cref="int.MaxValue"/></param>
        public Square(int x, int y)
        {
            gridPoint = new GridPoint(x, y);
        }

        /// <summary>
        /// Public, Constructor,
        /// </summary>
        /// <param name="x">Somewhere between <see cref="int.MinValue"/> and <see cref="int.MaxValue"/></param>
        /// <param name="y">Somewhere between <see cref="int.MinValue"/> and <see cref="int.MaxValue"/></param>
        /// <param name="type">The <see cref="SquareType"/> of this instance</param>
        public Square(int x, int y, SquareType type)
        {
            gridPoint = new GridPoint(x, y);
            this.type = type;
        }
        #endregion CONSTRUCTORS

        #region PUBLIC PROPERTIES
        public GridPoint GridPoint
        {
            get
            {
                return this.gridPoint;
            }
        }

        /// <summary>
        /// Public, readonly accessor, <see cref="SquareType"/> of the instance
        /// </summary>
        public SquareType Type
        {
            get
            {
                return this.type;
            }
        }
        #endregion PUBLIC PROPERTIES

        #region PUBLIC FUNCTIONS
        public void SetSquareType(SquareType newType)
        {
            type = newType;
        }
        #endregion PUBLIC FUNCTIONS
        #endregion IMPLEMENTATIONS
        #region CLONE

        public Square Clone
        {
            get
            {
                return new Square(gridPoint.x, gridPoint.y, type);
            }
        }

        #endregion
    }
}
