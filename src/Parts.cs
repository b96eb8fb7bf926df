namespace RebarFactory
{
    /// <summary>
    /// A part name with its quantity, as the parts lists of frmDesigner.SlabBarsByTable.cs count them.
    /// </summary>
    public class Parts
    {
        private string m_Name = string.Empty;
        private int m_Quantity = 0;

        public Parts(string name, int quantity)
        {
            m_Name = name;
            m_Quantity = quantity;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
    }
}
