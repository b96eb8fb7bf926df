/*
 * Orders DrawingPanel objects for sorting, either by their Name text or by their numeric Area,
 * then reverses the result unless ascending order is set. The two settings are independent fields,
 * set through the constructors or properties, and Compare reads both on every call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYRALIO
{
    /// <summary>
    /// Sorts DrawingPanels before returning back a collection of panels
    /// </summary>
    public class DrawingPanelSortComparer : IComparer<DrawingPanel>
    {
        /// <summary>
        /// Any value other than Ascending, including None, reverses the comparison in Compare.
        /// </summary>
        private SortOrder m_SortOrder=SortOrder.Ascending;
        private bool m_CompareArea=false;

        public DrawingPanelSortComparer()
        {

        }

        /// <summary>
        /// Sort order stays Ascending here, while the SortOrder constructor leaves area comparison
        /// off.
        /// </summary>
        public DrawingPanelSortComparer(bool compareArea)
        {
            this.m_CompareArea=compareArea;
        }

        public DrawingPanelSortComparer(SortOrder sortOrder)
        {
            this.m_SortOrder=sortOrder;
        }

        public SortOrder SortOrder
        {
            get
            {
                return this.m_SortOrder;
            }
            set
            {
                this.m_SortOrder=value;

            }
        }

        public bool CompareArea
        {
            get
            {
                return this.m_CompareArea;
            }
            set
            {
                this.m_CompareArea=value;

            }
        }

        public int Compare(DrawingPanel dp1, DrawingPanel dp2)
        {
            int i = 0;

            if(!this.m_CompareArea)
            {
                i=String.Compare(dp1.Name,dp2.Name);
            }
            else
            {
                // Only the sign of the area difference matters, so equal areas such as 5 and 5
                // leave i at 0.
                if(dp1.Area<dp2.Area)
                    i=-1;
                else if(dp1.Area>dp2.Area)
                    i=1;
            }

            // Negating flips the order: a name result of -1 (dp1 first) becomes 1, so dp1 sorts
            // after dp2.
            if(this.m_SortOrder==SortOrder.Ascending)
            	return i;
            else
            	return -i;
        }
    }
}
