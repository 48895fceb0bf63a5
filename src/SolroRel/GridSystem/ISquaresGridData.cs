/*
 * Gives a grid's X and Y sizes, one square by coordinates, or the whole 2D array.
 */
namespace SolroRel.GridSystem
{
    public interface ISquaresGridData
    {
        int LengthX { get; }
        int LengthY { get; }

        ISquare GetSquare(int x, int y);
        ISquare[,] GetGrid();
    }
}
