/*
 * Stores the elements of a hexagonal map in a cube-coordinate 3D array. Grid positions centred on
 * the origin are shifted by half the size to become array indices. Elements are placed by grid or
 * array position and read back by grid position with a bounds check. Neighbours are collected from
 * the six cube-coordinate directions. Copy builds a new grid of the same size holding each
 * element's Copy<T>() result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HexagonalGrid<T> where T : BaseData
{
    public T[,,] Grid;
    public int Size;
    public int RoofCeilingSize;

    public HexagonalGrid(int aGridsize)
    {
        Size = aGridsize;
        // Integer half of the size. With Size 7 it is 3, so grid coordinates run from -3 to 3 and
        // map to indices 0 to 6.
        RoofCeilingSize = Size / 2;
        Grid = new T[Size, Size, Size];
    }

    public HexagonalGrid<T> Copy()
    {
        HexagonalGrid<T> lCopy = new HexagonalGrid<T>(Size);

        for (int x = 0; x < Size; ++x)
        {
            for (int y = 0; y < Size; ++y)
            {
                for (int z = 0; z < Size; ++z)
                {
                    // Empty cells stay null in the copy.
                    if (Grid[x, y, z] != null)
                    {
                        lCopy.Grid[x, y, z] = Grid[x, y, z].Copy<T>();
                    }
                }
            }
        }

        return lCopy;
    }

    public void AddGridElement(Vector3 aGridPosition, T aTObject, bool aIsArrayPosition = false)
    {
        // With aIsArrayPosition set, the position is used as indices directly. Otherwise it is
        // shifted by RoofCeilingSize first. Example: with Size 7, grid position (-3, 1, 2) lands
        // at [0, 4, 5].
        Vector3 lArrayPosition = aIsArrayPosition ? aGridPosition : ConvertGridPositionToArrayPosition(aGridPosition);
        Grid[(int)lArrayPosition.x, (int)lArrayPosition.y, (int)lArrayPosition.z] = aTObject;
    }

    public Vector3 ConvertGridPositionToArrayPosition(Vector3 aGridVector)
    {
        return new Vector3(aGridVector.x + RoofCeilingSize, aGridVector.y + RoofCeilingSize, aGridVector.z + RoofCeilingSize);
    }

    public Vector3 ConvertArrayPositionToGridPosition(Vector3 aArrayPosition)
    {
        return new Vector3(aArrayPosition.x - RoofCeilingSize, aArrayPosition.y - RoofCeilingSize, aArrayPosition.z - RoofCeilingSize);
    }

    public T GetElementAtGridPosition(Vector3 aGridPosition)
    {
        Vector3 lArrayPosition = ConvertGridPositionToArrayPosition(aGridPosition);
        // The range tests come first, and || stops at the first true one. A position outside the
        // grid therefore returns null before the array is indexed.
        if (Mathf.Abs(aGridPosition.x) > RoofCeilingSize || Mathf.Abs(aGridPosition.y) > RoofCeilingSize || Mathf.Abs(aGridPosition.z) > RoofCeilingSize || !IsThereElementAtArrayPosition(lArrayPosition))
        {
            return null;
        }

        return Grid[(int)lArrayPosition.x, (int)lArrayPosition.y, (int)lArrayPosition.z];
    }

    public bool IsThereElementAtArrayPosition(Vector3 aArrayPosition)
    {
        return Grid[(int)aArrayPosition.x, (int)aArrayPosition.y, (int)aArrayPosition.z] != null;
    }

    public bool IsThereElementAtGridPosition(Vector3 aGridPosition)
    {
        Vector3 lArrayPosition = ConvertGridPositionToArrayPosition(aGridPosition);
        return Grid[(int)lArrayPosition.x, (int)lArrayPosition.y, (int)lArrayPosition.z] != null;
    }

    public List<T> GetNeighbors(Vector3 aGridPosition)
    {
        // Each offset sums to zero, keeping x + y + z unchanged, as cube coordinates for hexagons
        // require.
        var lListNeighborsPosition = new[]
        {
            new Vector3(+1, -1,  0), new Vector3(+1,  0, -1), new Vector3( 0, +1, -1),
            new Vector3(-1, +1,  0), new Vector3(-1,  0, +1), new Vector3( 0, -1, +1)
        };

        List<T> lNeighbors = new List<T>();

        foreach (Vector3 lNeighborPosition in lListNeighborsPosition)
        {
            var lNeighbor = GetElementAtGridPosition(aGridPosition + lNeighborPosition);
            // Neighbours outside the grid or in empty cells are left out, so edge tiles return
            // fewer than six.
            if (lNeighbor != null)
            { lNeighbors.Add(lNeighbor); }
        }
        return lNeighbors;
    }
}
