/*
 * Declares the COM contract that a script host uses to drive a label control. Through it the host
 * loads and exports label XML, sets size, DPI and printer, reads and writes variables and shared
 * values, and shows or hides elements. It also previews and prints labels from tabular data passed
 * either as delimited strings or as a DataTable. A second, dispatch-only interface declares the
 * event the control raises back to the script when a label is saved. Late-bound callers reach each
 * method by its DispId, so renumbering a member breaks existing scripts even if its name is
 * unchanged.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Data;
using Garvedor;
using System.Web;
using LabelExpert.Properties;
using System.Management;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;

namespace LabelExpert
{
    /// <summary>
    /// The fixed Guid is the identity COM clients register against, so changing it makes this a
    /// different interface to them.
    /// </summary>
    [Guid("47C976E0-C208-4740-AC42-41212D3C34F0")]
    public interface IDoNetEventInScript
    {
        [DispId(1)]
        string GetVersion();
        [DispId(1001)]
        bool OpenXML(string xmlStr);
        [DispId(1002)]
        void SetNoResize();

        [DispId(1003) ]
        void ZoomToFit();

        [DispId(1004)]
        void PrintOutDataTable(int labelsPerRow, int rowsPerPage, float marginLeft, float marginTop, float pageWidth, float pageHeight, string fieldsStr, string dataStr, bool isDemo, int printCopies);

        [DispId(1005)]
        void StopPrint();

        [DispId(1006)]
        string GetXML();

        [DispId(1007)]
        void SetLabelSize(float width, float height);

        [DispId(1008)]
        void SetDPI(float dpi);

        /// <summary>
        /// DispIds only need to be unique within the interface, not sequential, so 1019 sitting
        /// between 1008 and 1009 is valid and must keep that value.
        /// </summary>
        [DispId(1019)]
        string GetVarName();

        [DispId(1009)]
        bool ParseVarValue(string varName, string varValue);

        [DispId(1010)]
        bool ParseShareValue(string shareName, string shareValue);
        
        [DispId(1011)]
        bool SetShareValue(string shareName, string shareValue);
        
        [DispId(1012)]
        void RePaint();

        [DispId(1013)]
        bool SetVarValue(string varName, string varValue);
        
        [DispId(1014)]
        bool SelectShareVar(string varName);

        [DispId(1015)]
        void PreviewByDataTable(int labelsPerRow, int rowsPerPage, float marginLeft, float marginTop, float pageWidth, float pageHeight, string fieldsStr, string dataStr, bool isDemo);
        
        [DispId(1016)]
        void PrintOut();
        
        [DispId(1017)]
        void PrintOutWithDefaultPrinter();
        
        [DispId(1018)]
        void PrintOutDataTable1(int labelsPerRow, int rowsPerPage, float marginLeft, float marginTop, float pageWidth, float pageHeight, DataTable dt, bool isDemo, int printCopies);

        [DispId(1020)]
        string GetShareValue(string shareName);

        [DispId(1021)]
        string GetVarValue(string varName);

        [DispId(2001)]
        void SetWidth(int value);
        [DispId(2002)]
        void SetHeight(int value);
        [DispId(2003)]
        void SetNoPrintElementVisible(bool visible);

        [DispId(3001)]
        void NewLabel(float width, float height, float dpi);

        [DispId(3002)]
        string getAllElementString();
        [DispId(3003)]
        string getAllSequenceString();

        [DispId(3010)]
        void ToNextValues();

        /// <param name="fieldString">field_0,field_1,field_2</param>
        /// <param name="dataString">data_0_0,data_0_1,data_0_2;data_1_0,data_1_1,data_1_2</param>
        [DispId(3011)]
        string PrintByXDataTable(string fieldString, string dataString);

        [DispId(4001)]
        bool IsElementName(string elementName);
        
        [DispId(4002)]
        bool IsSequenceName(string sequenctName);

        [DispId(4003)]
        void setElementVisible(string elementName,bool visible);
        
        [DispId(4100)]
        string OpenFile(string fileFilter);

        [DispId(4200)]
        void SetPrinterName(string printername);
        [DispId(4201)]
        string GetLocalPrinterNameList();
        [DispId(4202)]
        string GetLocalMac();
    }

    /// <summary>
    /// With InterfaceIsIDispatch, script handlers receive these calls only through IDispatch by
    /// DispId, with no vtable binding.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface UserControl1Events
    {
        /// <summary>
        /// DispId 0 is the COM default-member ID, and because blUntreated is passed by reference, a
        /// handler can write a value back to the side raising the event.
        /// </summary>
        [DispId(0)]
        void SaveLabel(string strXmlContent, ref bool blUntreated);
    }
}
