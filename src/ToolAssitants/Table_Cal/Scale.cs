namespace WPF20201123.ToolAssitants.Table_Cal
{
    /// <summary>
    /// The base the table's entries are typed in.
    /// </summary>
    public enum Scale { hex, dec, bin }
}
