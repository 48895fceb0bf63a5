using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Represents a board size
/// </summary>
namespace SolroRel.GridSystem
{
    [Serializable]
	public class SquaresGridData : ISquaresGridData
	{
		[SerializeField]
		protected int lengthX;
		[SerializeField]
		protected int lengthY;

		/// <summary>
		/// By default, we should just store the squares as a 1D
		/// array. Potential to send over network this way.
		/// </summary>
		[SerializeField]
		protected List<Square> squares = new List<Square>();
        public SquaresGridData()
		{
			lengthX = 12;
			lengthY = 12;
			squares = new List<Square>();
			for (int y = 0; y < lengthY; y++)
			{
				for (int x = 0; x < lengthX; x++)
				{
					squares.Add(new Square(x, y));
				}
			}
		}

		public int LengthX
		{
			get { return this.lengthX; }
		}

		public int LengthY
		{
			get { return this.lengthY; }
		}

		public ISquare GetSquare(int x, int y)
		{
			if (x < 0 || x >= lengthX) return null;
			if (y < 0 || y >= lengthY) return null;
			// A linear scan is needed because list order is not fixed: ShiftGrid removes entries
			// and FillEmptySquares appends new ones at the end.
			for (int i = 0; i < squares.Count; i++)
			{
				if (squares[i] == null) continue;
				if (squares[i].GridPoint.x != x) continue;
				if (squares[i].GridPoint.y != y) continue;
				return squares[i];
			}
			return null;
		}

		public void SetSquare(int x, int y, SquareType squareType)
		{
			ISquare square = this.GetSquare(x, y);
			if (square != null)
			{
				square.SetSquareType(squareType);
			}
		}

		public ISquare[,] GetGrid()
		{
			// Indexed [x, y]; cells with no matching square stay null.
			ISquare[,] grid = new ISquare[this.LengthX,this.LengthY];
			for (int i = 0; i < squares.Count; i++)
			{
				if (squares[i] == null) continue;
				int x = squares[i].GridPoint.x;
				int y = squares[i].GridPoint.y;
				// This should not happen, but in case it does,
				// prevent out-of-bounds error.
				if (x < 0 || x >= grid.GetLength(0) || y < 0 || y >= grid.GetLength(1)) continue;
				grid[x, y] = squares[i];
			}
			return grid;
		}

		public void SetGridSize(int lengthX, int lengthY)
		{
			this.lengthX = lengthX;
			this.lengthY = lengthY;
			// GetGrid already uses the new lengths, so squares outside the new size are dropped
			// here. Shrinking 12x12 to 10x10 keeps 100 squares.
			var oldGridRef = this.GetGrid();
			squares = new List<Square>();
			ISquare[,] newGridRef = new ISquare[this.LengthX,this.LengthY];
			for (int y = 0; y < newGridRef.GetLength(1); y++)
			{
				for (int x = 0; x < newGridRef.GetLength(0); x++)
				{
					if (x < oldGridRef.GetLength(0) &&
						y < oldGridRef.GetLength(1) &&
						oldGridRef[x,y] != null)
					{
						newGridRef[x, y] = oldGridRef[x, y];
					}
					else
					{
						newGridRef[x, y] = new Square(x, y, SquareType.None);
					}
					// The list is rebuilt in row-major order, with y outer and x inner.
					squares.Add(newGridRef[x,y] as Square);
				}
			}
		}

		/// <summary>
		/// When we shift the grid, it may be left with empty
		/// squares so we have to fill it in (unless we block
		/// out all potential movement).
		/// </summary>
		private void FillEmptySquares()
		{
			var grid = this.GetGrid();
			for (int y = 0; y < grid.GetLength(1); y++)
			{
				for (int x = 0; x < grid.GetLength(0); x++)
				{
					if (grid[x, y] != null) continue;
					squares.Add(new Square(x, y, SquareType.None));
				}
			}
		}

		/// <summary>
		/// Called by tile editor.
		/// </summary>
		/// <param name="deltaX"></param>
		/// <param name="deltaY"></param>
		public void ShiftGrid(int deltaX, int deltaY)
		{
			// Iterating backwards keeps RemoveAt from skipping the next entry.
			for (int i = squares.Count - 1; i >= 0; i--)
			{
				int x = squares[i].GridPoint.x + deltaX;
				int y = squares[i].GridPoint.y + deltaY;
				if (x < 0 || x >= this.lengthX || y < 0 || y >= this.lengthY)
				{
					squares.RemoveAt(i);
				}
				else
				{
					// A new Square carries the old type over to the shifted point.
					squares[i] = new Square(x, y, squares[i].Type);
				}
			}
			// With deltaX = 1 on a 12-wide grid, column 11 falls off and column 0 is refilled with
			// None.
			FillEmptySquares();
		}


		/// <summary>
		/// Clears the type of all squares back to none.
		/// </summary>
		public void ClearAllTypes()
		{
			for (int i = 0; i < squares.Count; i++)
			{
				squares[i].SetSquareType(SquareType.None);
			}
		}

		public SquaresGridData Clone
		{
			get
			{
				// The constructor's default 12x12 list is discarded below.
				var clone = new SquaresGridData();
				clone.lengthX = this.lengthX;
				clone.lengthY = this.lengthY;
				clone.squares = new List<Square>();
				for (int i = 0; i < squares.Count; i++)
				{
					clone.squares.Add(squares[i].Clone);
				}
				return clone;
			}
		}

		public static SquaresGridData Default
		{
			get { return new SquaresGridData(); }
		}
	}
}
