/// <summary>
/// Position of a box in the row of boxes, counted from 0 on the left.
/// </summary>
public enum BOX_INDEX_TYPE
{
}
