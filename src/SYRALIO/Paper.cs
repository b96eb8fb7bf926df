namespace SYRALIO
{
    using System.Drawing;

    /// <summary>A paper format by name (e.g. "A3") and size in mm, long side first.</summary>
    public partial class Paper
    {
        private string m_Name;
        private SizeF m_Size;

        public Paper(string name, SizeF size)
        {
            m_Name = name;
            m_Size = size;
        }

        public string Name { get { return m_Name; } }
        public SizeF Size { get { return m_Size; } }
    }
}
