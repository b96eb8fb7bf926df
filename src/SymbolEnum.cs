/*
 * Lists symbol codes in letter groups, C and O with eight numbered members each and H, S, T, U and
 * Z with four each; implicit values run from 0 in declared order, so C1 is 0 and Z4 is 35.
 */
namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public enum SymbolEnum
    {
        C1,
        C2,
        C3,
        C4,
        C5,
        C6,
        C7,
        C8,
        H1,
        H2,
        H3,
        H4,
        O1,
        O2,
        O3,
        O4,
        O5,
        O6,
        O7,
        O8,
        S1,
        S2,
        S3,
        S4,
        T1,
        T2,
        T3,
        T4,
        U1,
        U2,
        U3,
        U4,
        Z1,
        Z2,
        Z3,
        Z4,
    }
}
