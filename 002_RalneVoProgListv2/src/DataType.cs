namespace RalneVo.ProgList.v2
{
	/// <summary>
	/// Data types of the list columns that a row added from "#type=value" entries looks at
	/// </summary>
	public enum DataType
	{
		Program = ColumnData.dttFileName,
		Xsize = ColumnData.dttLength,
		Ysize = ColumnData.dttHeight,
		Zsize = ColumnData.dttDepth,
		Fields = ColumnData.dttType,
		Xsizerot = ColumnData.dttOffPezzoX,
		Ysizerot = ColumnData.dttOffPezzoY,
		Zsizerot = ColumnData.dttOffPezzoZ
	}
}
