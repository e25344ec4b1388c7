/*
 * A WinForms form that builds a GPS-mode (C1) message from a callsign, an APRS symbol picked from
 * a list, an optional overlay character and free text, then appends an XOR checksum in hex. On
 * load the two symbol tables fill both the ListView and the shared GPSSymbol array in the same
 * order, so a list item index doubles as an index into GPSSymbol. Selection changes and each
 * input's Validated event call SetGPSMessage, which rebuilds the read-only C1 box from the current
 * state. The Validating handlers cancel a bad callsign or message text, which keeps Validated, and
 * so the rebuild, from running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using com.jalvivex.nsutil;

public class GPSMsgCalc : System.Windows.Forms.Form {
    private System.Windows.Forms.MaskedTextBox MyCallTextBox;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ImageList SymbolImageList;
    private System.Windows.Forms.ListView SymbolView;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.MaskedTextBox OverlayTextBox1;
    private System.Windows.Forms.TextBox GPSTextBox;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox APRSCallBox;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.TextBox C1MessageBox;
    private System.Windows.Forms.Button CopyToClipBoard;
    private System.Windows.Forms.TextBox textBox1;
    private System.ComponentModel.IContainer components;
    // One entry per APRS symbol, in symbol order from '!': "code,imageNumber,description", where code is
    // the 2-letter GPS symbol code and imageNumber the SymbolImageList key between "APRS" and ".bmp".
    internal static readonly string[] PrimarySymbolsSet = {
        "BB,P0,Police/Sheriff", "BC,P1,Reserved", "BD,P2,Digipeater", "BE,P3,Phone", "BF,P4,DX Cluster",
        "BG,P5,HF Gateway", "BH,P6,Small Aircraft", "BI,P7,Mobile Satellite Station", "BJ,P8,Wheelchair",
        "BK,P9,Snowmobile", "BL,P10,Red Cross", "BM,P11,Boy Scouts", "BN,P12,House QTH (VHF)", "BO,P13,X",
        "BP,P14,Red Dot", "P0,P15,Circle 0", "P1,P16,Circle 1", "P2,P17,Circle 2", "P3,P18,Circle 3",
        "P4,P19,Circle 4", "P5,P20,Circle 5", "P6,P21,Circle 6", "P7,P22,Circle 7", "P8,P23,Circle 8",
        "P9,P24,Circle 9", "MR,P25,Fire", "MS,P26,Campground", "MT,P27,Motorcycle",
        "MU,P28,Railroad Engine", "MV,P29,Car", "MW,P30,File Server", "MX,P31,Predicted Position",
        "PA,P32,Aid Station", "PB,P33,BBS", "PC,P34,Canoe", "PD,P35,Reserved", "PE,P36,Eyeball",
        "PF,P37,Farm Vehicle", "PG,P38,Grid Square", "PH,P39,Hotel", "PI,P40,TCP/IP", "PJ,P41,Reserved",
        "PK,P42,School", "PL,P43,Reserved", "PM,P44,MacAPRS", "PN,P45,NTS Station", "PO,P46,Balloon",
        "PP,P47,Police", "PQ,P48,Reserved", "PR,P49,Recreational Vehicle", "PS,P50,Space Shuttle",
        "PT,P51,SSTV", "PU,P52,Bus", "PV,P53,ATV", "PW,P54,National Weather Service", "PX,P55,Helicopter",
        "PY,P56,Yacht (sail)", "PZ,P57,WinAPRS", "HS,P58,Jogger", "HT,P59,Triangle (DF station)",
        "HU,P60,PBBS", "HV,P61,Large Aircraft", "HW,P62,Weather Station", "HX,P63,Dish Antenna",
        "LA,P64,Ambulance", "LB,P65,Bicycle", "LC,P66,Incident Command Post", "LD,P67,Fire Station",
        "LE,P68,Horse", "LF,P69,Fire Truck", "LG,P70,Glider", "LH,P71,Hospital", "LI,P72,IOTA (island)",
        "LJ,P73,Jeep", "LK,P74,Truck", "LL,P75,Laptop", "LM,P76,Mic-E Repeater", "LN,P77,Node",
        "LO,P78,EOC", "LP,P79,Rover (dog)", "LQ,P80,Grid Square above 128m", "LR,P81,Repeater",
        "LS,P82,Ship (power boat)", "LT,P83,Truck Stop", "LU,P84,Truck (18 wheeler)", "LV,P85,Van",
        "LW,P86,Water Station", "LX,P87,xAPRS (Unix)", "LY,P88,Yagi at QTH", "LZ,P89,Reserved",
        "J1,P90,Reserved", "J2,P91,TNC Stream Switch", "J3,P92,Reserved", "J4,P93,TNC Stream Switch"
    };
    /// <summary>
    /// Same layout as PrimarySymbolsSet but with S image numbers; items from this set enable the
    /// overlay box.
    /// </summary>
    internal static readonly string[] SecondarySymbolsSet = {
        "OB,S0,Emergency", "OC,S1,Reserved", "OD,S2,Digipeater (green star)", "OE,S3,Bank or ATM",
        "OF,S4,Power Plant", "OG,S5,Gateway", "OH,S6,Crash Site", "OI,S7,Cloudy", "OJ,S8,Firenet",
        "OK,S9,Snow", "OL,S10,Church", "OM,S11,Girl Scouts", "ON,S12,House (HF)", "OO,S13,Ambiguous",
        "OP,S14,Waypoint", "A0,S15,Circle", "A1,S16,Reserved", "A2,S17,Reserved", "A3,S18,Reserved",
        "A4,S19,Reserved", "A5,S20,Reserved", "A6,S21,Reserved", "A7,S22,Reserved", "A8,S23,Network Node",
        "A9,S24,Gas Station", "NR,S25,Hail", "NS,S26,Park/Picnic Area", "NT,S27,Advisory",
        "NU,S28,Reserved", "NV,S29,Car", "NW,S30,Information Kiosk", "NX,S31,Hurricane/Tropical Storm",
        "AA,S32,Box", "AB,S33,Blowing Snow", "AC,S34,Coast Guard", "AD,S35,Drizzle", "AE,S36,Smoke",
        "AF,S37,Freezing Rain", "AG,S38,Snow Shower", "AH,S39,Haze", "AI,S40,Rain Shower",
        "AJ,S41,Lightning", "AK,S42,Kenwood Radio", "AL,S43,Lighthouse", "AM,S44,MARS",
        "AN,S45,Navigation Buoy", "AO,S46,Rocket", "AP,S47,Parking", "AQ,S48,Earthquake",
        "AR,S49,Restaurant", "AS,S50,Satellite/PACsat", "AT,S51,Thunderstorm", "AU,S52,Sunny",
        "AV,S53,VORTAC Nav Aid", "AW,S54,NWS Site", "AX,S55,Pharmacy", "AY,S56,Radios and Devices",
        "AZ,S57,Reserved", "DS,S58,Wall Cloud", "DT,S59,Reserved", "DU,S60,Reserved", "DV,S61,Aircraft",
        "DW,S62,Weather Site (digi)", "DX,S63,Rain", "SA,S64,ARRL/ARES/WinLink", "SB,S65,Blowing Dust/Sand",
        "SC,S66,Civil Defense (RACES)", "SD,S67,DX Spot", "SE,S68,Sleet", "SF,S69,Funnel Cloud",
        "SG,S70,Gale Flags", "SH,S71,Store", "SI,S72,Indoor Digipeater", "SJ,S73,Work Zone", "SK,S74,SUV",
        "SL,S75,Area", "SM,S76,Value Signpost", "SN,S77,Triangle", "SO,S78,Small Circle",
        "SP,S79,Partly Cloudy", "SQ,S80,Reserved", "SR,S81,Restrooms", "SS,S82,Ship/Boat", "ST,S83,Tornado",
        "SU,S84,Truck", "SV,S85,Van", "SW,S86,Flooding", "SX,S87,Wreck/Obstruction", "SY,S88,Skywarn",
        "SZ,S89,Shelter", "Q1,S90,Fog", "Q2,S91,TNC Stream Switch", "Q3,S92,Reserved",
        "Q4,S93,TNC Stream Switch"
    };
    // GPS codes of both sets, primary first, in ListView item order.
    private static readonly string[] GPSSymbol = new string[PrimarySymbolsSet.Length + SecondarySymbolsSet.Length];
    /// <summary>
    /// Index of the chosen symbol into GPSSymbol, equal to the SymbolView item index; it starts at
    /// 0, the first primary symbol.
    /// </summary>
    private int selectedndx;
    /// <summary>
    /// Characters accepted in the GPS message text; it has no lowercase letters, and GPSTextBox
    /// uppercases typed letters so they pass.
    /// </summary>
    private const string GPSOkChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ 1234567890!\"#$%&'()*+,-./:;<=>?@[\\]^";

    public GPSMsgCalc() {
        selectedndx = 0;
        this.InitializeComponent();
    }

    /// <summary>
    /// Disposes the designer container, which owns SymbolImageList.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The image keys set here are the names Load rebuilds as "APRS" + imageNumber + ".bmp". The
    /// selection, Validating and Validated handlers wired here drive every update of the C1
    /// message.
    /// </summary>
    private void InitializeComponent() {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GPSMsgCalc));
        System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Primary Symbols", System.Windows.Forms.HorizontalAlignment.Left);
        System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Secondary (Overlayable) Symbols", System.Windows.Forms.HorizontalAlignment.Left);
        this.MyCallTextBox = new System.Windows.Forms.MaskedTextBox();
        this.label1 = new System.Windows.Forms.Label();
        this.SymbolImageList = new System.Windows.Forms.ImageList(this.components);
        this.SymbolView = new System.Windows.Forms.ListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.label2 = new System.Windows.Forms.Label();
        this.OverlayTextBox1 = new System.Windows.Forms.MaskedTextBox();
        this.GPSTextBox = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.APRSCallBox = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.C1MessageBox = new System.Windows.Forms.TextBox();
        this.CopyToClipBoard = new System.Windows.Forms.Button();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // MyCallTextBox
        // 
        this.MyCallTextBox.AsciiOnly = true;
        this.MyCallTextBox.Location = new System.Drawing.Point(18, 36);
        this.MyCallTextBox.Mask = ">AAAAAAAA";
        this.MyCallTextBox.Name = "MyCallTextBox";
        this.MyCallTextBox.Size = new System.Drawing.Size(64, 20);
        this.MyCallTextBox.TabIndex = 0;
        this.MyCallTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.MyCallTextBox_Validating);
        this.MyCallTextBox.Validated += new System.EventHandler(this.MyCallTextBox_Validated);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(26, 12);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(49, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "MYCALL";
        // 
        // SymbolImageList
        // 
        this.SymbolImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SymbolImageList.ImageStream")));
        this.SymbolImageList.TransparentColor = System.Drawing.Color.Transparent;
        this.SymbolImageList.Images.SetKeyName(0, "APRSP0.bmp");
        this.SymbolImageList.Images.SetKeyName(1, "APRSP1.bmp");
        this.SymbolImageList.Images.SetKeyName(2, "APRSP2.bmp");
        this.SymbolImageList.Images.SetKeyName(3, "APRSP3.bmp");
        this.SymbolImageList.Images.SetKeyName(4, "APRSP4.bmp");
        this.SymbolImageList.Images.SetKeyName(5, "APRSP5.bmp");
        this.SymbolImageList.Images.SetKeyName(6, "APRSP6.bmp");
        this.SymbolImageList.Images.SetKeyName(7, "APRSP7.bmp");
        this.SymbolImageList.Images.SetKeyName(8, "APRSP8.bmp");
        this.SymbolImageList.Images.SetKeyName(9, "APRSP9.bmp");
        this.SymbolImageList.Images.SetKeyName(10, "APRSP10.bmp");
        this.SymbolImageList.Images.SetKeyName(11, "APRSP11.bmp");
        this.SymbolImageList.Images.SetKeyName(12, "APRSP12.bmp");
        this.SymbolImageList.Images.SetKeyName(13, "APRSP13.bmp");
        this.SymbolImageList.Images.SetKeyName(14, "APRSP14.bmp");
        this.SymbolImageList.Images.SetKeyName(15, "APRSP15.bmp");
        this.SymbolImageList.Images.SetKeyName(16, "APRSP16.bmp");
        this.SymbolImageList.Images.SetKeyName(17, "APRSP17.bmp");
        this.SymbolImageList.Images.SetKeyName(18, "APRSP18.bmp");
        this.SymbolImageList.Images.SetKeyName(19, "APRSP19.bmp");
        this.SymbolImageList.Images.SetKeyName(20, "APRSP20.bmp");
        this.SymbolImageList.Images.SetKeyName(21, "APRSP21.bmp");
        this.SymbolImageList.Images.SetKeyName(22, "APRSP22.bmp");
        this.SymbolImageList.Images.SetKeyName(23, "APRSP23.bmp");
        this.SymbolImageList.Images.SetKeyName(24, "APRSP24.bmp");
        this.SymbolImageList.Images.SetKeyName(25, "APRSP25.bmp");
        this.SymbolImageList.Images.SetKeyName(26, "APRSP26.bmp");
        this.SymbolImageList.Images.SetKeyName(27, "APRSP27.bmp");
        this.SymbolImageList.Images.SetKeyName(28, "APRSP28.bmp");
        this.SymbolImageList.Images.SetKeyName(29, "APRSP29.bmp");
        this.SymbolImageList.Images.SetKeyName(30, "APRSP30.bmp");
        this.SymbolImageList.Images.SetKeyName(31, "APRSP31.bmp");
        this.SymbolImageList.Images.SetKeyName(32, "APRSP32.bmp");
        this.SymbolImageList.Images.SetKeyName(33, "APRSP33.bmp");
        this.SymbolImageList.Images.SetKeyName(34, "APRSP34.bmp");
        this.SymbolImageList.Images.SetKeyName(35, "APRSP35.bmp");
        this.SymbolImageList.Images.SetKeyName(36, "APRSP36.bmp");
        this.SymbolImageList.Images.SetKeyName(37, "APRSP37.bmp");
        this.SymbolImageList.Images.SetKeyName(38, "APRSP38.bmp");
        this.SymbolImageList.Images.SetKeyName(39, "APRSP39.bmp");
        this.SymbolImageList.Images.SetKeyName(40, "APRSP40.bmp");
        this.SymbolImageList.Images.SetKeyName(41, "APRSP41.bmp");
        this.SymbolImageList.Images.SetKeyName(42, "APRSP42.bmp");
        this.SymbolImageList.Images.SetKeyName(43, "APRSP43.bmp");
        this.SymbolImageList.Images.SetKeyName(44, "APRSP44.bmp");
        this.SymbolImageList.Images.SetKeyName(45, "APRSP45.bmp");
        this.SymbolImageList.Images.SetKeyName(46, "APRSP46.bmp");
        this.SymbolImageList.Images.SetKeyName(47, "APRSP47.bmp");
        this.SymbolImageList.Images.SetKeyName(48, "APRSP48.bmp");
        this.SymbolImageList.Images.SetKeyName(49, "APRSP49.bmp");
        this.SymbolImageList.Images.SetKeyName(50, "APRSP50.bmp");
        this.SymbolImageList.Images.SetKeyName(51, "APRSP51.bmp");
        this.SymbolImageList.Images.SetKeyName(52, "APRSP52.bmp");
        this.SymbolImageList.Images.SetKeyName(53, "APRSP53.bmp");
        this.SymbolImageList.Images.SetKeyName(54, "APRSP54.bmp");
        this.SymbolImageList.Images.SetKeyName(55, "APRSP55.bmp");
        this.SymbolImageList.Images.SetKeyName(56, "APRSP56.bmp");
        this.SymbolImageList.Images.SetKeyName(57, "APRSP57.bmp");
        this.SymbolImageList.Images.SetKeyName(58, "APRSP58.bmp");
        this.SymbolImageList.Images.SetKeyName(59, "APRSP59.bmp");
        this.SymbolImageList.Images.SetKeyName(60, "APRSP60.bmp");
        this.SymbolImageList.Images.SetKeyName(61, "APRSP61.bmp");
        this.SymbolImageList.Images.SetKeyName(62, "APRSP62.bmp");
        this.SymbolImageList.Images.SetKeyName(63, "APRSP63.bmp");
        this.SymbolImageList.Images.SetKeyName(64, "APRSP64.bmp");
        this.SymbolImageList.Images.SetKeyName(65, "APRSP65.bmp");
        this.SymbolImageList.Images.SetKeyName(66, "APRSP66.bmp");
        this.SymbolImageList.Images.SetKeyName(67, "APRSP67.bmp");
        this.SymbolImageList.Images.SetKeyName(68, "APRSP68.bmp");
        this.SymbolImageList.Images.SetKeyName(69, "APRSP69.bmp");
        this.SymbolImageList.Images.SetKeyName(70, "APRSP70.bmp");
        this.SymbolImageList.Images.SetKeyName(71, "APRSP71.bmp");
        this.SymbolImageList.Images.SetKeyName(72, "APRSP72.bmp");
        this.SymbolImageList.Images.SetKeyName(73, "APRSP73.bmp");
        this.SymbolImageList.Images.SetKeyName(74, "APRSP74.bmp");
        this.SymbolImageList.Images.SetKeyName(75, "APRSP75.bmp");
        this.SymbolImageList.Images.SetKeyName(76, "APRSP76.bmp");
        this.SymbolImageList.Images.SetKeyName(77, "APRSP77.bmp");
        this.SymbolImageList.Images.SetKeyName(78, "APRSP78.bmp");
        this.SymbolImageList.Images.SetKeyName(79, "APRSP79.bmp");
        this.SymbolImageList.Images.SetKeyName(80, "APRSP80.bmp");
        this.SymbolImageList.Images.SetKeyName(81, "APRSP81.bmp");
        this.SymbolImageList.Images.SetKeyName(82, "APRSP82.bmp");
        this.SymbolImageList.Images.SetKeyName(83, "APRSP83.bmp");
        this.SymbolImageList.Images.SetKeyName(84, "APRSP84.bmp");
        this.SymbolImageList.Images.SetKeyName(85, "APRSP85.bmp");
        this.SymbolImageList.Images.SetKeyName(86, "APRSP86.bmp");
        this.SymbolImageList.Images.SetKeyName(87, "APRSP87.bmp");
        this.SymbolImageList.Images.SetKeyName(88, "APRSP88.bmp");
        this.SymbolImageList.Images.SetKeyName(89, "APRSP89.bmp");
        this.SymbolImageList.Images.SetKeyName(90, "APRSP90.bmp");
        this.SymbolImageList.Images.SetKeyName(91, "APRSP91.bmp");
        this.SymbolImageList.Images.SetKeyName(92, "APRSP92.bmp");
        this.SymbolImageList.Images.SetKeyName(93, "APRSP93.bmp");
        this.SymbolImageList.Images.SetKeyName(94, "APRSP94.bmp");
        this.SymbolImageList.Images.SetKeyName(95, "APRSP95.bmp");
        this.SymbolImageList.Images.SetKeyName(96, "APRSS0.bmp");
        this.SymbolImageList.Images.SetKeyName(97, "APRSS1.bmp");
        this.SymbolImageList.Images.SetKeyName(98, "APRSS2.bmp");
        this.SymbolImageList.Images.SetKeyName(99, "APRSS3.bmp");
        this.SymbolImageList.Images.SetKeyName(100, "APRSS4.bmp");
        this.SymbolImageList.Images.SetKeyName(101, "APRSS5.bmp");
        this.SymbolImageList.Images.SetKeyName(102, "APRSS6.bmp");
        this.SymbolImageList.Images.SetKeyName(103, "APRSS7.bmp");
        this.SymbolImageList.Images.SetKeyName(104, "APRSS8.bmp");
        this.SymbolImageList.Images.SetKeyName(105, "APRSS9.bmp");
        this.SymbolImageList.Images.SetKeyName(106, "APRSS10.bmp");
        this.SymbolImageList.Images.SetKeyName(107, "APRSS11.bmp");
        this.SymbolImageList.Images.SetKeyName(108, "APRSS12.bmp");
        this.SymbolImageList.Images.SetKeyName(109, "APRSS13.bmp");
        this.SymbolImageList.Images.SetKeyName(110, "APRSS14.bmp");
        this.SymbolImageList.Images.SetKeyName(111, "APRSS15.bmp");
        this.SymbolImageList.Images.SetKeyName(112, "APRSS16.bmp");
        this.SymbolImageList.Images.SetKeyName(113, "APRSS17.bmp");
        this.SymbolImageList.Images.SetKeyName(114, "APRSS18.bmp");
        this.SymbolImageList.Images.SetKeyName(115, "APRSS19.bmp");
        this.SymbolImageList.Images.SetKeyName(116, "APRSS20.bmp");
        this.SymbolImageList.Images.SetKeyName(117, "APRSS21.bmp");
        this.SymbolImageList.Images.SetKeyName(118, "APRSS22.bmp");
        this.SymbolImageList.Images.SetKeyName(119, "APRSS23.bmp");
        this.SymbolImageList.Images.SetKeyName(120, "APRSS24.bmp");
        this.SymbolImageList.Images.SetKeyName(121, "APRSS25.bmp");
        this.SymbolImageList.Images.SetKeyName(122, "APRSS26.bmp");
        this.SymbolImageList.Images.SetKeyName(123, "APRSS27.bmp");
        this.SymbolImageList.Images.SetKeyName(124, "APRSS28.bmp");
        this.SymbolImageList.Images.SetKeyName(125, "APRSS29.bmp");
        this.SymbolImageList.Images.SetKeyName(126, "APRSS30.bmp");
        this.SymbolImageList.Images.SetKeyName(127, "APRSS31.bmp");
        this.SymbolImageList.Images.SetKeyName(128, "APRSS32.bmp");
        this.SymbolImageList.Images.SetKeyName(129, "APRSS33.bmp");
        this.SymbolImageList.Images.SetKeyName(130, "APRSS34.bmp");
        this.SymbolImageList.Images.SetKeyName(131, "APRSS35.bmp");
        this.SymbolImageList.Images.SetKeyName(132, "APRSS36.bmp");
        this.SymbolImageList.Images.SetKeyName(133, "APRSS37.bmp");
        this.SymbolImageList.Images.SetKeyName(134, "APRSS38.bmp");
        this.SymbolImageList.Images.SetKeyName(135, "APRSS39.bmp");
        this.SymbolImageList.Images.SetKeyName(136, "APRSS40.bmp");
        this.SymbolImageList.Images.SetKeyName(137, "APRSS41.bmp");
        this.SymbolImageList.Images.SetKeyName(138, "APRSS42.bmp");
        this.SymbolImageList.Images.SetKeyName(139, "APRSS43.bmp");
        this.SymbolImageList.Images.SetKeyName(140, "APRSS44.bmp");
        this.SymbolImageList.Images.SetKeyName(141, "APRSS45.bmp");
        this.SymbolImageList.Images.SetKeyName(142, "APRSS46.bmp");
        this.SymbolImageList.Images.SetKeyName(143, "APRSS47.bmp");
        this.SymbolImageList.Images.SetKeyName(144, "APRSS48.bmp");
        this.SymbolImageList.Images.SetKeyName(145, "APRSS49.bmp");
        this.SymbolImageList.Images.SetKeyName(146, "APRSS50.bmp");
        this.SymbolImageList.Images.SetKeyName(147, "APRSS51.bmp");
        this.SymbolImageList.Images.SetKeyName(148, "APRSS52.bmp");
        this.SymbolImageList.Images.SetKeyName(149, "APRSS53.bmp");
        this.SymbolImageList.Images.SetKeyName(150, "APRSS54.bmp");
        this.SymbolImageList.Images.SetKeyName(151, "APRSS55.bmp");
        this.SymbolImageList.Images.SetKeyName(152, "APRSS56.bmp");
        this.SymbolImageList.Images.SetKeyName(153, "APRSS57.bmp");
        this.SymbolImageList.Images.SetKeyName(154, "APRSS58.bmp");
        this.SymbolImageList.Images.SetKeyName(155, "APRSS59.bmp");
        this.SymbolImageList.Images.SetKeyName(156, "APRSS60.bmp");
        this.SymbolImageList.Images.SetKeyName(157, "APRSS61.bmp");
        this.SymbolImageList.Images.SetKeyName(158, "APRSS62.bmp");
        this.SymbolImageList.Images.SetKeyName(159, "APRSS63.bmp");
        this.SymbolImageList.Images.SetKeyName(160, "APRSS64.bmp");
        this.SymbolImageList.Images.SetKeyName(161, "APRSS65.bmp");
        this.SymbolImageList.Images.SetKeyName(162, "APRSS66.bmp");
        this.SymbolImageList.Images.SetKeyName(163, "APRSS67.bmp");
        this.SymbolImageList.Images.SetKeyName(164, "APRSS68.bmp");
        this.SymbolImageList.Images.SetKeyName(165, "APRSS69.bmp");
        this.SymbolImageList.Images.SetKeyName(166, "APRSS70.bmp");
        this.SymbolImageList.Images.SetKeyName(167, "APRSS71.bmp");
        this.SymbolImageList.Images.SetKeyName(168, "APRSS72.bmp");
        this.SymbolImageList.Images.SetKeyName(169, "APRSS73.bmp");
        this.SymbolImageList.Images.SetKeyName(170, "APRSS74.bmp");
        this.SymbolImageList.Images.SetKeyName(171, "APRSS75.bmp");
        this.SymbolImageList.Images.SetKeyName(172, "APRSS76.bmp");
        this.SymbolImageList.Images.SetKeyName(173, "APRSS77.bmp");
        this.SymbolImageList.Images.SetKeyName(174, "APRSS78.bmp");
        this.SymbolImageList.Images.SetKeyName(175, "APRSS79.bmp");
        this.SymbolImageList.Images.SetKeyName(176, "APRSS80.bmp");
        this.SymbolImageList.Images.SetKeyName(177, "APRSS81.bmp");
        this.SymbolImageList.Images.SetKeyName(178, "APRSS82.bmp");
        this.SymbolImageList.Images.SetKeyName(179, "APRSS83.bmp");
        this.SymbolImageList.Images.SetKeyName(180, "APRSS84.bmp");
        this.SymbolImageList.Images.SetKeyName(181, "APRSS85.bmp");
        this.SymbolImageList.Images.SetKeyName(182, "APRSS86.bmp");
        this.SymbolImageList.Images.SetKeyName(183, "APRSS87.bmp");
        this.SymbolImageList.Images.SetKeyName(184, "APRSS88.bmp");
        this.SymbolImageList.Images.SetKeyName(185, "APRSS89.bmp");
        this.SymbolImageList.Images.SetKeyName(186, "APRSS90.bmp");
        this.SymbolImageList.Images.SetKeyName(187, "APRSS91.bmp");
        this.SymbolImageList.Images.SetKeyName(188, "APRSS92.bmp");
        this.SymbolImageList.Images.SetKeyName(189, "APRSS93.bmp");
        this.SymbolImageList.Images.SetKeyName(190, "APRSS94.bmp");
        this.SymbolImageList.Images.SetKeyName(191, "APRSS95.bmp");
        this.SymbolView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
        listViewGroup1.Header = "Primary Symbols";
        listViewGroup1.Name = "PrimarySymbols";
        listViewGroup2.Header = "Secondary (Overlayable) Symbols";
        listViewGroup2.Name = "SecondarySymbols";
        this.SymbolView.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
        this.SymbolView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.SymbolView.HideSelection = false;
        this.SymbolView.LargeImageList = this.SymbolImageList;
        this.SymbolView.Location = new System.Drawing.Point(118, 12);
        this.SymbolView.MultiSelect = false;
        this.SymbolView.Name = "SymbolView";
        this.SymbolView.Size = new System.Drawing.Size(280, 135);
        this.SymbolView.SmallImageList = this.SymbolImageList;
        this.SymbolView.TabIndex = 2;
        this.SymbolView.UseCompatibleStateImageBehavior = false;
        this.SymbolView.View = System.Windows.Forms.View.Details;
        this.SymbolView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.SymbolView_ItemSelectionChanged);
        // 
        // columnHeader1
        // 
        this.columnHeader1.Text = "Symbol/Description";
        this.columnHeader1.Width = 256;
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(205, 159);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(46, 13);
        this.label2.TabIndex = 3;
        this.label2.Text = "Overlay:";
        // 
        // OverlayTextBox1
        // 
        this.OverlayTextBox1.AsciiOnly = true;
        this.OverlayTextBox1.Location = new System.Drawing.Point(257, 156);
        this.OverlayTextBox1.Mask = ">A";
        this.OverlayTextBox1.Name = "OverlayTextBox1";
        this.OverlayTextBox1.Size = new System.Drawing.Size(17, 20);
        this.OverlayTextBox1.TabIndex = 4;
        this.OverlayTextBox1.Validated += new System.EventHandler(this.OverlayTextBox1_Validated);
        // 
        // GPSTextBox
        // 
        this.GPSTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.GPSTextBox.Location = new System.Drawing.Point(437, 36);
        this.GPSTextBox.MaxLength = 13;
        this.GPSTextBox.Name = "GPSTextBox";
        this.GPSTextBox.Size = new System.Drawing.Size(193, 20);
        this.GPSTextBox.TabIndex = 5;
        this.GPSTextBox.Validated += new System.EventHandler(this.GPSTextBox_Validated);
        this.GPSTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.GPSTextBox_Validating);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(496, 12);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(75, 13);
        this.label3.TabIndex = 6;
        this.label3.Text = "GPS Message";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(22, 85);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(56, 13);
        this.label4.TabIndex = 7;
        this.label4.Text = "APRS Call";
        // 
        // APRSCallBox
        // 
        this.APRSCallBox.Location = new System.Drawing.Point(18, 110);
        this.APRSCallBox.Name = "APRSCallBox";
        this.APRSCallBox.ReadOnly = true;
        this.APRSCallBox.Size = new System.Drawing.Size(64, 20);
        this.APRSCallBox.TabIndex = 8;
        this.APRSCallBox.TabStop = false;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(470, 85);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(127, 13);
        this.label5.TabIndex = 9;
        this.label5.Text = "GPS Mode Message (C1)";
        // 
        // C1MessageBox
        // 
        this.C1MessageBox.Location = new System.Drawing.Point(437, 110);
        this.C1MessageBox.Name = "C1MessageBox";
        this.C1MessageBox.ReadOnly = true;
        this.C1MessageBox.Size = new System.Drawing.Size(193, 20);
        this.C1MessageBox.TabIndex = 10;
        this.C1MessageBox.TabStop = false;
        // 
        // CopyToClipBoard
        // 
        this.CopyToClipBoard.Location = new System.Drawing.Point(437, 137);
        this.CopyToClipBoard.Name = "CopyToClipBoard";
        this.CopyToClipBoard.Size = new System.Drawing.Size(193, 23);
        this.CopyToClipBoard.TabIndex = 11;
        this.CopyToClipBoard.Text = "Copy C1 Msg to Clipboard";
        this.CopyToClipBoard.UseVisualStyleBackColor = true;
        this.CopyToClipBoard.Click += new System.EventHandler(this.CopyToClipBoard_Click);
        // 
        // textBox1
        // 
        this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.textBox1.Location = new System.Drawing.Point(18, 190);
        this.textBox1.Multiline = true;
        this.textBox1.Name = "textBox1";
        this.textBox1.ReadOnly = true;
        this.textBox1.Size = new System.Drawing.Size(612, 60);
        this.textBox1.TabIndex = 12;
        this.textBox1.Text = resources.GetString("textBox1.Text");
        this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // GPSMsgCalc
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(655, 270);
        this.Controls.Add(this.textBox1);
        this.Controls.Add(this.CopyToClipBoard);
        this.Controls.Add(this.C1MessageBox);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.APRSCallBox);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.GPSTextBox);
        this.Controls.Add(this.OverlayTextBox1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.SymbolView);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.MyCallTextBox);
        this.Name = "GPSMsgCalc";
        this.Text = "GPS Mode Message Calculator";
        this.Load += new System.EventHandler(this.GPSMsgCalc_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Splits each table entry on commas. fields[0] goes to GPSSymbol, fields[2] is the item text
    /// and fields[1] picks the image, so "BB,P0,Police/Sheriff" becomes item "Police/Sheriff" with
    /// image "APRSP0.bmp" and code "BB".
    /// </summary>
    private void GPSMsgCalc_Load(Object sender, EventArgs e) {
        System.Windows.Forms.ListViewGroup listViewGroup = this.SymbolView.Groups["PrimarySymbols"];
        for (int i = 0; i < GPSMsgCalc.PrimarySymbolsSet.Length; i++) {
            var fields = GPSMsgCalc.PrimarySymbolsSet[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            GPSMsgCalc.GPSSymbol[i] = fields[0];

            this.SymbolView.Items.Add(new System.Windows.Forms.ListViewItem(fields[2], "APRS" + fields[1] + ".bmp", listViewGroup));
        }
        listViewGroup = this.SymbolView.Groups["SecondarySymbols"];
        // Secondary entries go after all primary ones in both GPSSymbol and Items, so offsetting
        // by the primary count keeps the two indexes equal.
        for (int i = 0; i < GPSMsgCalc.SecondarySymbolsSet.Length; i++) {
            var fields = GPSMsgCalc.SecondarySymbolsSet[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            GPSMsgCalc.GPSSymbol[GPSMsgCalc.PrimarySymbolsSet.Length + i] = fields[0];

            this.SymbolView.Items.Add(new System.Windows.Forms.ListViewItem(fields[2], "APRS" + fields[1] + ".bmp", listViewGroup));
        }
        // Selecting the first item raises ItemSelectionChanged, which fills the C1 box at startup;
        // it must come after GPSSymbol is filled because SetGPSMessage reads it.
        this.SymbolView.Items[0].Selected = true;
    }

    /// <summary>
    /// The overlay input is enabled only for secondary symbols, recognized by their "APRSS" image
    /// key. The event is also raised for an item being deselected, and each call stores that item's
    /// index and rebuilds the message.
    /// </summary>
    private void SymbolView_ItemSelectionChanged(Object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e) {
        OverlayTextBox1.Enabled = e.Item.ImageKey.StartsWith("APRSS");
        this.selectedndx = e.ItemIndex;
        this.SetGPSMessage();
    }

    /// <summary>
    /// Trims the text and checks each character against GPSOkChars. At the first bad one it
    /// cancels, which keeps focus in the box and skips GPSTextBox_Validated, and it shows a single
    /// warning. Empty text passes.
    /// </summary>
    private void GPSTextBox_Validating(Object sender, System.ComponentModel.CancelEventArgs e) {
        var str = (sender as System.Windows.Forms.TextBox).Text.Trim();
        for (int i = 0; i < str.Length; i++) {
            if (GPSMsgCalc.GPSOkChars.IndexOf(str[i]) < 0) {
                e.Cancel = true;
                System.Windows.Forms.MessageBox.Show("You must use only these characters:\r\n" + GPSMsgCalc.GPSOkChars, "Invalid Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                break;
            }
        }
    }

    /// <summary>
    /// The C1 box is filled by SetGPSMessage from load onward, so this copies the message for the
    /// current inputs.
    /// </summary>
    private void CopyToClipBoard_Click(Object sender, EventArgs e) {
        System.Windows.Forms.Clipboard.SetText(this.C1MessageBox.Text, System.Windows.Forms.TextDataFormat.Text);
    }

    /// <summary>
    /// Rebuilds the message, then derives the APRS-style call. An 8-character entry whose seventh
    /// character is a space has its last character joined with a dash, so "W1AW   9" gives
    /// "W1AW-9"; any other entry is copied as trimmed, e.g. "W1AW".
    /// </summary>
    private void MyCallTextBox_Validated(Object sender, EventArgs e) {
        this.SetGPSMessage();

        var text = (sender as System.Windows.Forms.MaskedTextBox).Text.Trim();
        if ((text.Length == 8) && (text[6] == ' ')) {
            APRSCallBox.Text = text.Substring(0, text.IndexOf(' ')) + '-' + text[7];
        } else {
            APRSCallBox.Text = text;
        }
    }

    private void OverlayTextBox1_Validated(Object sender, EventArgs e) {
        this.SetGPSMessage();
    }

    private void GPSTextBox_Validated(Object sender, EventArgs e) {
        this.SetGPSMessage();
    }

    /// <summary>
    /// Assembles the symbol code, one overlay character, a space and the right-trimmed message
    /// text. The overlay character is a space when the box is disabled or blank, so "BB" with text
    /// "HELLO" gives "BB  HELLO".
    /// </summary>
    private void SetGPSMessage() {
        nsStringBuffer message = new nsStringBuffer(GPSMsgCalc.GPSSymbol[this.selectedndx]);
        if (OverlayTextBox1.Enabled) {
            if (OverlayTextBox1.Text.Trim().Length == 0) {
                message.append(' ');
            } else {
                message.append(OverlayTextBox1.Text);
            }
        } else {
            message.append(' ');
        }
        message.append(' ');
        message.append(this.GPSTextBox.Text.TrimEnd());
        // The checksum covers the callsign padded to 8 characters, a comma and the message, so
        // this input is never shorter than 9 characters and charAt(0) always exists.
        nsStringBuffer checksumInput = new nsStringBuffer(this.MyCallTextBox.Text.Trim().PadRight(8));
        checksumInput.append(',');
        checksumInput.append(message.ToString());
        // XORs every character of the input together, starting from the first.
        char checksum = checksumInput.charAt(0);
        for (int i = 1; i < checksumInput.length(); i++) {
            checksum = (char)(checksum ^ checksumInput.charAt(i));
        }
        message.append('*');
        // The hex is uppercase without zero padding, so a checksum of 10 is written as "*A" and 47
        // as "*2F".
        message.append(((int)checksum).ToString("X"));
        this.C1MessageBox.Text = message.ToString();
    }

    /// <summary>
    /// Rejects a callsign with a non-space character after its first space, except at index 7, the
    /// single ID character. "W1AW   9" passes, and "W1 AW" fails at index 3. Text without spaces
    /// skips the loop, and a cancel also skips MyCallTextBox_Validated.
    /// </summary>
    private void MyCallTextBox_Validating(Object sender, System.ComponentModel.CancelEventArgs e) {
        var text = ((System.Windows.Forms.MaskedTextBox)sender).Text.Trim();
        int i = text.IndexOf(' ');
        if (i > 0) {
            for (int j = i + 1; j < text.Length; j++) {
                if ((text[j] != ' ') && (j != 7)) {
                    e.Cancel = true;
                    System.Windows.Forms.MessageBox.Show("Callsigns may not contain embedded spaces.\r\nD-STAR IDs are single characters", "Invalid D-STAR Callsign", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    break;
                }
            }
        }
    }
}
