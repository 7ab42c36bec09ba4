/*
 * Gives a grid object its footprint in cells, its coordinates and block type, and slides its
 * transform to a target position. LerpToPosition stops any slide already running, records the
 * start and target, and starts a coroutine that raises time by deltaTime × speed every frame until
 * it reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public struct GridSize
{
    public int row;
    public int col;

    public GridSize(int _row,int _col)
    {
        row = _row;
        col = _col;
    }
}

public class CombatObject : MonoBehaviour
{
    [Header("Object size on grid")]
    public int row = 1;
    public int col = 1;
    public CellCoordinates coordinates;

    Coroutine lerpRoutine;

    [Header("Tile object type")]
    public BlockType blockType;
    float time = 0;
    Vector3 originPos;
    Vector3 targetPos;

    public GridSize GetGridSize()
    {
        return new GridSize() {row = row, col = col };
    }

    /// <summary>
    /// At the default speed of 1.6, a slide takes about 0.625 seconds.
    /// </summary>
    public void LerpToPosition(Vector3 _targetPos, float? _speed = 1.6f)
    {
        float speed = _speed.Value;

        if (lerpRoutine != null)
        {
            StopCoroutine(lerpRoutine);
        }
        time = 0;
        originPos = transform.position;
        targetPos = _targetPos;
        lerpRoutine = StartCoroutine(LerpToPositionRoutine(speed));
    }

    IEnumerator LerpToPositionRoutine(float speed)
    {
        while (true)
        {
            transform.position = Vector3.Lerp(originPos, targetPos, time);
            if (time < 1)
            {
                time += Time.deltaTime * speed;
            }
            else
            {
                // Vector3.Lerp clamps its t, so once time has passed 1 the position already equals
                // targetPos; this branch only pins time and stops the routine.
                time = 1;
                StopCoroutine(lerpRoutine);
            }
            yield return null;
        }
    }
}
