namespace Base.Net
{
	/// <summary>
	/// 静态定义
	/// </summary>
	class P8583Tep
	{

		/// <summary>
		/// Describes one field by id, maximum length and length flag.
		/// </summary>
		public short fieldId;

		public short maxLen;

		public short lenFlag;

	}
}
