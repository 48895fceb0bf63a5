/*
 * Describes a named, coloured set of grid squares together with a world-space centre worked out
 * once from those squares.
 */
using System.Collections.Generic;
using System.Linq;
using SolroRel;
using UnityEngine;

namespace SolroRel
{
	namespace TileObjectives
	{
		public class Zone
		{
			#region Properties
			public string Name
			{
				get { return name; }
			}
			public Color ZoneColor
			{
				get { return zoneColor; }
			}
			public List<GridPoint> GridPoints
			{
				get { return new List<GridPoint>(gridPoints); }
			}
			public Vector3 CenterPos
			{
				get { return centerPosition; }
			}
			#endregion
			protected string name = "Zone";
			protected Color zoneColor = Color.cyan;
			protected List<GridPoint> gridPoints = new List<GridPoint>();
			protected Vector3 centerPosition = new Vector3();

			#region Constructor
			public Zone(string name, Color zoneColor, List<GridPoint> gridPoints) 
			{
				this.name = name;
				this.zoneColor = zoneColor;
				// The list is stored as given, not copied, so later changes to it show in
				// GridPoints but do not move the centre.
				this.gridPoints = gridPoints;
				CalcCenterPosition();
			}
			#endregion
			#region Methods
			void CalcCenterPosition()
			{
				// With no points, the centre stays at the zero vector.
				if (GridPoints.Count == 0)
				{
					return;
				}
				float xVal = GridPoints.Select((item) => (float)item.x).ToArray().Average();
				float zVal = GridPoints.Select((item) => (float)item.y).ToArray().Average();
				// The grid y value maps to world z, so the points (0,0), (2,0) and (2,2) give a
				// centre of (1.33, 0.05, 0.67).
				centerPosition = new Vector3(xVal, 0.05f, zVal);
			}

			public Zone Clone
			{
				get 
				{
					// The clone receives a copy of the points and recomputes its own centre.
					return new Zone(Name, ZoneColor, GridPoints); 
				}
			}
			#endregion
		}
	}
}
