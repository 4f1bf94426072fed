/*
 * Finds the ButtonItem that matches a forcing-button name on one of six function-key pages of the
 * main form. The page number picks one of six parallel string switches, and each switch lists the
 * same 49 names. On a match, the method writes that page's own button into the caller's ref
 * variable and returns true. Any other name or page falls through to false and leaves the caller's
 * variable unchanged. If an exception is raised during the lookup, it is shown to the operator in
 * an error message box and the method also returns false, so a false result alone does not
 * separate a miss from a failure.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation; 
using System.Windows.Forms;
using Infragistics.Win;
using System.Drawing.Drawing2D;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using Tao.OpenGl;

namespace BeamBoard
{
	public partial class BeamMainForm : DevComponents.DotNetBar.Office2007RibbonForm
	{
		/// <summary>
		/// C# requires a ref argument to be definitely assigned before the call, so callers must
		/// set btnForcing first, for example to null. Because the method writes btnForcing only on
		/// a match, that starting value also serves as the not-found marker. sForcing is compared
		/// for exact, case-sensitive equality with each label. A null sForcing matches no case
		/// label and ends in false. Apart from the ref argument, the method reads only its two
		/// parameters and the form's button members, and it changes no other state.
		/// </summary>
		private bool CercaForzatura(string sForcing, int nPagina, ref ButtonItem btnForcing)
		{
			// The try wraps every branch. Anything thrown while a branch runs lands in the catch
			// below rather than in the caller, and the caller then sees only false.
			try
			{
				// The pages are tested one after another through an else-if chain. A value below 1
				// or above 6, such as 0 or 7, matches no branch and drops to the final return
				// false without any message. For example, nPagina = 7 with sForcing =
				// "btnTastiFunP1R1F3" returns false, even though that name is listed for pages 1
				// to 6.
				if (nPagina == 1)
				{
					// This is the page 1 switch. Every case returns at once, so there is no break
					// and no fall-through. There is no default, so an unmatched name leaves the
					// switch and reaches the final return false. All six page switches hold the
					// same labels in the same order. A new name must therefore be added to all
					// six, each bound to its own _PaginaN member, or the lookup succeeds on some
					// pages and fails on the others.
					switch (sForcing)
					{
						// In the P1R1 group only F3 and F5 through F9 are listed. Names such as
						// "btnTastiFunP1R1F4" are absent from every page and always return false.
						case ("btnTastiFunP1R1F3"):
							btnForcing = btnTastiFunP1R1F3_Pagina1;
							return(true);
						case ("btnTastiFunP1R1F5"):
							btnForcing = btnTastiFunP1R1F5_Pagina1;
							return(true);
						case ("btnTastiFunP1R1F6"):
							btnForcing = btnTastiFunP1R1F6_Pagina1;
							return(true);
						case ("btnTastiFunP1R1F7"):
							btnForcing = btnTastiFunP1R1F7_Pagina1;
							return(true);
						case ("btnTastiFunP1R1F8"):
							btnForcing = btnTastiFunP1R1F8_Pagina1;
							return(true);
						case ("btnTastiFunP1R1F9"):
							btnForcing = btnTastiFunP1R1F9_Pagina1;
							return(true);
						// The P1R2 group lists F2 to F6, then F8 and F9, and skips F7. So
						// "btnTastiFunP1R2F7" misses, while "btnTastiFunNewP1R2F7" further down is
						// found.
						case ("btnTastiFunP1R2F2"):
							btnForcing = btnTastiFunP1R2F2_Pagina1;
							return(true);
						case ("btnTastiFunP1R2F3"):
							btnForcing = btnTastiFunP1R2F3_Pagina1;
							return(true);
						case ("btnTastiFunP1R2F4"):
							btnForcing = btnTastiFunP1R2F4_Pagina1;
							return(true);
						case ("btnTastiFunP1R2F5"):
							btnForcing = btnTastiFunP1R2F5_Pagina1;
							return(true);
						case ("btnTastiFunP1R2F6"):
							btnForcing = btnTastiFunP1R2F6_Pagina1;
							return(true);
						case ("btnTastiFunP1R2F8"):
							btnForcing = btnTastiFunP1R2F8_Pagina1;
							return(true);
						case ("btnTastiFunP1R2F9"):
							btnForcing = btnTastiFunP1R2F9_Pagina1;
							return(true);
						// The plain P1R3 group stops at F5. The F6 and F7 names with P1R3 exist
						// only in the New-prefixed group.
						case ("btnTastiFunP1R3F2"):
							btnForcing = btnTastiFunP1R3F2_Pagina1;
							return(true);
						case ("btnTastiFunP1R3F3"):
							btnForcing = btnTastiFunP1R3F3_Pagina1;
							return(true);
						case ("btnTastiFunP1R3F4"):
							btnForcing = btnTastiFunP1R3F4_Pagina1;
							return(true);
						case ("btnTastiFunP1R3F5"):
							btnForcing = btnTastiFunP1R3F5_Pagina1;
							return(true);
						// The New-prefixed names are separate keys. "btnTastiFunNewP1R3F4" and
						// "btnTastiFunP1R3F4" are different strings and resolve to two different
						// members, btnTastiFunNewP1R3F4_Pagina1 and btnTastiFunP1R3F4_Pagina1.
						// Within this group the labels are not sorted: R3F4 comes before R1F7.
						case ("btnTastiFunNewP1R3F4"):
							btnForcing = btnTastiFunNewP1R3F4_Pagina1;
							return(true);
						// "btnTastiFunNewP1R1F7" sits beside the plain "btnTastiFunP1R1F7" listed
						// earlier. Both are valid, and they return different buttons.
						case ("btnTastiFunNewP1R1F7"):
							btnForcing = btnTastiFunNewP1R1F7_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R2F6"):
							btnForcing = btnTastiFunNewP1R2F6_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R2F7"):
							btnForcing = btnTastiFunNewP1R2F7_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R3F5"):
							btnForcing = btnTastiFunNewP1R3F5_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R3F6"):
							btnForcing = btnTastiFunNewP1R3F6_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R3F7"):
							btnForcing = btnTastiFunNewP1R3F7_Pagina1;
							return(true);
						// The only R5 name in the whole table is this New-prefixed F7. Any other
						// P1R5 name, plain or New, returns false on every page.
						case ("btnTastiFunNewP1R5F7"):
							btnForcing = btnTastiFunNewP1R5F7_Pagina1;
							return(true);
						// The New R6 and R7 groups are complete, F1 through F7 each, which makes
						// 14 of the 22 New-prefixed labels.
						case ("btnTastiFunNewP1R6F1"):
							btnForcing = btnTastiFunNewP1R6F1_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R6F2"):
							btnForcing = btnTastiFunNewP1R6F2_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R6F3"):
							btnForcing = btnTastiFunNewP1R6F3_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R6F4"):
							btnForcing = btnTastiFunNewP1R6F4_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R6F5"):
							btnForcing = btnTastiFunNewP1R6F5_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R6F6"):
							btnForcing = btnTastiFunNewP1R6F6_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R6F7"):
							btnForcing = btnTastiFunNewP1R6F7_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F1"):
							btnForcing = btnTastiFunNewP1R7F1_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F2"):
							btnForcing = btnTastiFunNewP1R7F2_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F3"):
							btnForcing = btnTastiFunNewP1R7F3_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F4"):
							btnForcing = btnTastiFunNewP1R7F4_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F5"):
							btnForcing = btnTastiFunNewP1R7F5_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F6"):
							btnForcing = btnTastiFunNewP1R7F6_Pagina1;
							return(true);
						case ("btnTastiFunNewP1R7F7"):
							btnForcing = btnTastiFunNewP1R7F7_Pagina1;
							return(true);
						// The plain P1R4 group, F2 to F7, comes after the New group. Its position
						// has no effect on matching, because every label in a switch is distinct
						// and is compared for exact equality.
						case ("btnTastiFunP1R4F2"):
							btnForcing = btnTastiFunP1R4F2_Pagina1;
							return(true);
						case ("btnTastiFunP1R4F3"):
							btnForcing = btnTastiFunP1R4F3_Pagina1;
							return(true);
						case ("btnTastiFunP1R4F4"):
							btnForcing = btnTastiFunP1R4F4_Pagina1;
							return(true);
						case ("btnTastiFunP1R4F5"):
							btnForcing = btnTastiFunP1R4F5_Pagina1;
							return(true);
						case ("btnTastiFunP1R4F6"):
							btnForcing = btnTastiFunP1R4F6_Pagina1;
							return(true);
						case ("btnTastiFunP1R4F7"):
							btnForcing = btnTastiFunP1R4F7_Pagina1;
							return(true);
						// The last four labels are the P2R1 group, F2 to F5. For example, sForcing
						// = "btnTastiFunP2R1F5" with nPagina = 1 sets btnForcing to
						// btnTastiFunP2R1F5_Pagina1 and returns true.
						case ("btnTastiFunP2R1F2"):
							btnForcing = btnTastiFunP2R1F2_Pagina1;
							return(true);
						case ("btnTastiFunP2R1F3"):
							btnForcing = btnTastiFunP2R1F3_Pagina1;
							return(true);
						case ("btnTastiFunP2R1F4"):
							btnForcing = btnTastiFunP2R1F4_Pagina1;
							return(true);
						case ("btnTastiFunP2R1F5"):
							btnForcing = btnTastiFunP2R1F5_Pagina1;
							// This is the last page 1 label. An unmatched page 1 name leaves here
							// and skips the later else-if pages, going straight to return false.
							return(true);
					}
				}
				else if (nPagina == 2)
				{
					// This is the page 2 switch. It has the same labels as page 1, each bound to
					// its _Pagina2 member, so one name reaches a different button object depending
					// only on nPagina.
					switch (sForcing)
					{
						// A match on page 2 returns at once. Each call resolves against exactly
						// one page and never looks at the other five.
						case ("btnTastiFunP1R1F3"):
							btnForcing = btnTastiFunP1R1F3_Pagina2;
							return(true);
						case ("btnTastiFunP1R1F5"):
							btnForcing = btnTastiFunP1R1F5_Pagina2;
							return(true);
						case ("btnTastiFunP1R1F6"):
							btnForcing = btnTastiFunP1R1F6_Pagina2;
							return(true);
						case ("btnTastiFunP1R1F7"):
							btnForcing = btnTastiFunP1R1F7_Pagina2;
							return(true);
						case ("btnTastiFunP1R1F8"):
							btnForcing = btnTastiFunP1R1F8_Pagina2;
							return(true);
						case ("btnTastiFunP1R1F9"):
							btnForcing = btnTastiFunP1R1F9_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F2"):
							btnForcing = btnTastiFunP1R2F2_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F3"):
							btnForcing = btnTastiFunP1R2F3_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F4"):
							btnForcing = btnTastiFunP1R2F4_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F5"):
							btnForcing = btnTastiFunP1R2F5_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F6"):
							btnForcing = btnTastiFunP1R2F6_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F8"):
							btnForcing = btnTastiFunP1R2F8_Pagina2;
							return(true);
						case ("btnTastiFunP1R2F9"):
							btnForcing = btnTastiFunP1R2F9_Pagina2;
							return(true);
						case ("btnTastiFunP1R3F2"):
							btnForcing = btnTastiFunP1R3F2_Pagina2;
							return(true);
						case ("btnTastiFunP1R3F3"):
							btnForcing = btnTastiFunP1R3F3_Pagina2;
							return(true);
						case ("btnTastiFunP1R3F4"):
							btnForcing = btnTastiFunP1R3F4_Pagina2;
							return(true);
						case ("btnTastiFunP1R3F5"):
							btnForcing = btnTastiFunP1R3F5_Pagina2;
							return(true);
						// As on page 1, the New-prefixed names on page 2 resolve to _Pagina2
						// members that are separate from the plain names sharing the same letters
						// and digits.
						case ("btnTastiFunNewP1R3F4"):
							btnForcing = btnTastiFunNewP1R3F4_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R1F7"):
							btnForcing = btnTastiFunNewP1R1F7_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R2F6"):
							btnForcing = btnTastiFunNewP1R2F6_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R2F7"):
							btnForcing = btnTastiFunNewP1R2F7_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R3F5"):
							btnForcing = btnTastiFunNewP1R3F5_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R3F6"):
							btnForcing = btnTastiFunNewP1R3F6_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R3F7"):
							btnForcing = btnTastiFunNewP1R3F7_Pagina2;
							return(true);
						// The single R5 entry appears on page 2 as well. Leaving it out of any one
						// switch would make "btnTastiFunNewP1R5F7" fail on that page only.
						case ("btnTastiFunNewP1R5F7"):
							btnForcing = btnTastiFunNewP1R5F7_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F1"):
							btnForcing = btnTastiFunNewP1R6F1_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F2"):
							btnForcing = btnTastiFunNewP1R6F2_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F3"):
							btnForcing = btnTastiFunNewP1R6F3_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F4"):
							btnForcing = btnTastiFunNewP1R6F4_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F5"):
							btnForcing = btnTastiFunNewP1R6F5_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F6"):
							btnForcing = btnTastiFunNewP1R6F6_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R6F7"):
							btnForcing = btnTastiFunNewP1R6F7_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F1"):
							btnForcing = btnTastiFunNewP1R7F1_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F2"):
							btnForcing = btnTastiFunNewP1R7F2_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F3"):
							btnForcing = btnTastiFunNewP1R7F3_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F4"):
							btnForcing = btnTastiFunNewP1R7F4_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F5"):
							btnForcing = btnTastiFunNewP1R7F5_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F6"):
							btnForcing = btnTastiFunNewP1R7F6_Pagina2;
							return(true);
						case ("btnTastiFunNewP1R7F7"):
							btnForcing = btnTastiFunNewP1R7F7_Pagina2;
							return(true);
						// This is the plain P1R4 group for page 2. Like every group, it has to
						// stay in step with the matching group in the other five switches.
						case ("btnTastiFunP1R4F2"):
							btnForcing = btnTastiFunP1R4F2_Pagina2;
							return(true);
						case ("btnTastiFunP1R4F3"):
							btnForcing = btnTastiFunP1R4F3_Pagina2;
							return(true);
						case ("btnTastiFunP1R4F4"):
							btnForcing = btnTastiFunP1R4F4_Pagina2;
							return(true);
						case ("btnTastiFunP1R4F5"):
							btnForcing = btnTastiFunP1R4F5_Pagina2;
							return(true);
						case ("btnTastiFunP1R4F6"):
							btnForcing = btnTastiFunP1R4F6_Pagina2;
							return(true);
						case ("btnTastiFunP1R4F7"):
							btnForcing = btnTastiFunP1R4F7_Pagina2;
							return(true);
						// The P2R1 entries close the page 2 switch. A name beyond them, such as
						// "btnTastiFunP2R1F6", is unmatched and leads to false.
						case ("btnTastiFunP2R1F2"):
							btnForcing = btnTastiFunP2R1F2_Pagina2;
							return(true);
						case ("btnTastiFunP2R1F3"):
							btnForcing = btnTastiFunP2R1F3_Pagina2;
							return(true);
						case ("btnTastiFunP2R1F4"):
							btnForcing = btnTastiFunP2R1F4_Pagina2;
							return(true);
						case ("btnTastiFunP2R1F5"):
							btnForcing = btnTastiFunP2R1F5_Pagina2;
							return(true);
					}
				}
				else if (nPagina == 3)
				{
					// This is the page 3 switch, with the same label list bound to the _Pagina3
					// members. For example, the call ("btnTastiFunNewP1R7F7", 3) returns true with
					// btnTastiFunNewP1R7F7_Pagina3.
					switch (sForcing)
					{
						// The page 3 P1R1 group has the same gaps as on the other pages: no F1, F2
						// or F4.
						case ("btnTastiFunP1R1F3"):
							btnForcing = btnTastiFunP1R1F3_Pagina3;
							return(true);
						case ("btnTastiFunP1R1F5"):
							btnForcing = btnTastiFunP1R1F5_Pagina3;
							return(true);
						case ("btnTastiFunP1R1F6"):
							btnForcing = btnTastiFunP1R1F6_Pagina3;
							return(true);
						case ("btnTastiFunP1R1F7"):
							btnForcing = btnTastiFunP1R1F7_Pagina3;
							return(true);
						case ("btnTastiFunP1R1F8"):
							btnForcing = btnTastiFunP1R1F8_Pagina3;
							return(true);
						case ("btnTastiFunP1R1F9"):
							btnForcing = btnTastiFunP1R1F9_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F2"):
							btnForcing = btnTastiFunP1R2F2_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F3"):
							btnForcing = btnTastiFunP1R2F3_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F4"):
							btnForcing = btnTastiFunP1R2F4_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F5"):
							btnForcing = btnTastiFunP1R2F5_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F6"):
							btnForcing = btnTastiFunP1R2F6_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F8"):
							btnForcing = btnTastiFunP1R2F8_Pagina3;
							return(true);
						case ("btnTastiFunP1R2F9"):
							btnForcing = btnTastiFunP1R2F9_Pagina3;
							return(true);
						case ("btnTastiFunP1R3F2"):
							btnForcing = btnTastiFunP1R3F2_Pagina3;
							return(true);
						case ("btnTastiFunP1R3F3"):
							btnForcing = btnTastiFunP1R3F3_Pagina3;
							return(true);
						case ("btnTastiFunP1R3F4"):
							btnForcing = btnTastiFunP1R3F4_Pagina3;
							return(true);
						case ("btnTastiFunP1R3F5"):
							btnForcing = btnTastiFunP1R3F5_Pagina3;
							return(true);
						// The page 3 New group starts here, again in the same unsorted order as on
						// page 1.
						case ("btnTastiFunNewP1R3F4"):
							btnForcing = btnTastiFunNewP1R3F4_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R1F7"):
							btnForcing = btnTastiFunNewP1R1F7_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R2F6"):
							btnForcing = btnTastiFunNewP1R2F6_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R2F7"):
							btnForcing = btnTastiFunNewP1R2F7_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R3F5"):
							btnForcing = btnTastiFunNewP1R3F5_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R3F6"):
							btnForcing = btnTastiFunNewP1R3F6_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R3F7"):
							btnForcing = btnTastiFunNewP1R3F7_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R5F7"):
							btnForcing = btnTastiFunNewP1R5F7_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F1"):
							btnForcing = btnTastiFunNewP1R6F1_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F2"):
							btnForcing = btnTastiFunNewP1R6F2_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F3"):
							btnForcing = btnTastiFunNewP1R6F3_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F4"):
							btnForcing = btnTastiFunNewP1R6F4_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F5"):
							btnForcing = btnTastiFunNewP1R6F5_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F6"):
							btnForcing = btnTastiFunNewP1R6F6_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R6F7"):
							btnForcing = btnTastiFunNewP1R6F7_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F1"):
							btnForcing = btnTastiFunNewP1R7F1_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F2"):
							btnForcing = btnTastiFunNewP1R7F2_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F3"):
							btnForcing = btnTastiFunNewP1R7F3_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F4"):
							btnForcing = btnTastiFunNewP1R7F4_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F5"):
							btnForcing = btnTastiFunNewP1R7F5_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F6"):
							btnForcing = btnTastiFunNewP1R7F6_Pagina3;
							return(true);
						case ("btnTastiFunNewP1R7F7"):
							btnForcing = btnTastiFunNewP1R7F7_Pagina3;
							return(true);
						// This is the plain P1R4 group on page 3. Each assignment must name the
						// _Pagina3 member; a copied line still pointing at another page's member
						// would silently return the wrong button.
						case ("btnTastiFunP1R4F2"):
							btnForcing = btnTastiFunP1R4F2_Pagina3;
							return(true);
						case ("btnTastiFunP1R4F3"):
							btnForcing = btnTastiFunP1R4F3_Pagina3;
							return(true);
						case ("btnTastiFunP1R4F4"):
							btnForcing = btnTastiFunP1R4F4_Pagina3;
							return(true);
						case ("btnTastiFunP1R4F5"):
							btnForcing = btnTastiFunP1R4F5_Pagina3;
							return(true);
						case ("btnTastiFunP1R4F6"):
							btnForcing = btnTastiFunP1R4F6_Pagina3;
							return(true);
						case ("btnTastiFunP1R4F7"):
							btnForcing = btnTastiFunP1R4F7_Pagina3;
							return(true);
						// This is the P2R1 group for page 3, the final four labels of this switch.
						case ("btnTastiFunP2R1F2"):
							btnForcing = btnTastiFunP2R1F2_Pagina3;
							return(true);
						case ("btnTastiFunP2R1F3"):
							btnForcing = btnTastiFunP2R1F3_Pagina3;
							return(true);
						case ("btnTastiFunP2R1F4"):
							btnForcing = btnTastiFunP2R1F4_Pagina3;
							return(true);
						case ("btnTastiFunP2R1F5"):
							btnForcing = btnTastiFunP2R1F5_Pagina3;
							return(true);
					}
				}
				else if (nPagina == 4)
				{
					// This is the page 4 switch. For example, the call ("btnTastiFunNewP1R6F3", 4)
					// sets btnForcing to btnTastiFunNewP1R6F3_Pagina4 and returns true.
					switch (sForcing)
					{
						case ("btnTastiFunP1R1F3"):
							btnForcing = btnTastiFunP1R1F3_Pagina4;
							return(true);
						case ("btnTastiFunP1R1F5"):
							btnForcing = btnTastiFunP1R1F5_Pagina4;
							return(true);
						case ("btnTastiFunP1R1F6"):
							btnForcing = btnTastiFunP1R1F6_Pagina4;
							return(true);
						case ("btnTastiFunP1R1F7"):
							btnForcing = btnTastiFunP1R1F7_Pagina4;
							return(true);
						case ("btnTastiFunP1R1F8"):
							btnForcing = btnTastiFunP1R1F8_Pagina4;
							return(true);
						case ("btnTastiFunP1R1F9"):
							btnForcing = btnTastiFunP1R1F9_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F2"):
							btnForcing = btnTastiFunP1R2F2_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F3"):
							btnForcing = btnTastiFunP1R2F3_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F4"):
							btnForcing = btnTastiFunP1R2F4_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F5"):
							btnForcing = btnTastiFunP1R2F5_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F6"):
							btnForcing = btnTastiFunP1R2F6_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F8"):
							btnForcing = btnTastiFunP1R2F8_Pagina4;
							return(true);
						case ("btnTastiFunP1R2F9"):
							btnForcing = btnTastiFunP1R2F9_Pagina4;
							return(true);
						case ("btnTastiFunP1R3F2"):
							btnForcing = btnTastiFunP1R3F2_Pagina4;
							return(true);
						case ("btnTastiFunP1R3F3"):
							btnForcing = btnTastiFunP1R3F3_Pagina4;
							return(true);
						case ("btnTastiFunP1R3F4"):
							btnForcing = btnTastiFunP1R3F4_Pagina4;
							return(true);
						case ("btnTastiFunP1R3F5"):
							btnForcing = btnTastiFunP1R3F5_Pagina4;
							return(true);
						// The page 4 New group mirrors pages 1 to 3 entry for entry, bound to the
						// _Pagina4 members.
						case ("btnTastiFunNewP1R3F4"):
							btnForcing = btnTastiFunNewP1R3F4_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R1F7"):
							btnForcing = btnTastiFunNewP1R1F7_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R2F6"):
							btnForcing = btnTastiFunNewP1R2F6_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R2F7"):
							btnForcing = btnTastiFunNewP1R2F7_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R3F5"):
							btnForcing = btnTastiFunNewP1R3F5_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R3F6"):
							btnForcing = btnTastiFunNewP1R3F6_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R3F7"):
							btnForcing = btnTastiFunNewP1R3F7_Pagina4;
							return(true);
						// This is the R5 entry for page 4, the only P1R5 name it accepts.
						case ("btnTastiFunNewP1R5F7"):
							btnForcing = btnTastiFunNewP1R5F7_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F1"):
							btnForcing = btnTastiFunNewP1R6F1_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F2"):
							btnForcing = btnTastiFunNewP1R6F2_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F3"):
							btnForcing = btnTastiFunNewP1R6F3_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F4"):
							btnForcing = btnTastiFunNewP1R6F4_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F5"):
							btnForcing = btnTastiFunNewP1R6F5_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F6"):
							btnForcing = btnTastiFunNewP1R6F6_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R6F7"):
							btnForcing = btnTastiFunNewP1R6F7_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F1"):
							btnForcing = btnTastiFunNewP1R7F1_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F2"):
							btnForcing = btnTastiFunNewP1R7F2_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F3"):
							btnForcing = btnTastiFunNewP1R7F3_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F4"):
							btnForcing = btnTastiFunNewP1R7F4_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F5"):
							btnForcing = btnTastiFunNewP1R7F5_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F6"):
							btnForcing = btnTastiFunNewP1R7F6_Pagina4;
							return(true);
						case ("btnTastiFunNewP1R7F7"):
							btnForcing = btnTastiFunNewP1R7F7_Pagina4;
							return(true);
						// This is the plain P1R4 group for page 4. Plain and New names with the
						// same digits, such as P1R3F4, stay distinct on this page too.
						case ("btnTastiFunP1R4F2"):
							btnForcing = btnTastiFunP1R4F2_Pagina4;
							return(true);
						case ("btnTastiFunP1R4F3"):
							btnForcing = btnTastiFunP1R4F3_Pagina4;
							return(true);
						case ("btnTastiFunP1R4F4"):
							btnForcing = btnTastiFunP1R4F4_Pagina4;
							return(true);
						case ("btnTastiFunP1R4F5"):
							btnForcing = btnTastiFunP1R4F5_Pagina4;
							return(true);
						case ("btnTastiFunP1R4F6"):
							btnForcing = btnTastiFunP1R4F6_Pagina4;
							return(true);
						case ("btnTastiFunP1R4F7"):
							btnForcing = btnTastiFunP1R4F7_Pagina4;
							return(true);
						// The P2R1 group ends page 4. An unmatched page 4 name then exits the
						// chain.
						case ("btnTastiFunP2R1F2"):
							btnForcing = btnTastiFunP2R1F2_Pagina4;
							return(true);
						case ("btnTastiFunP2R1F3"):
							btnForcing = btnTastiFunP2R1F3_Pagina4;
							return(true);
						case ("btnTastiFunP2R1F4"):
							btnForcing = btnTastiFunP2R1F4_Pagina4;
							return(true);
						case ("btnTastiFunP2R1F5"):
							btnForcing = btnTastiFunP2R1F5_Pagina4;
							return(true);
					}
				}
				else if (nPagina == 5)
				{
					// This is the page 5 switch, with the same labels bound to the _Pagina5
					// members.
					switch (sForcing)
					{
						case ("btnTastiFunP1R1F3"):
							btnForcing = btnTastiFunP1R1F3_Pagina5;
							return(true);
						case ("btnTastiFunP1R1F5"):
							btnForcing = btnTastiFunP1R1F5_Pagina5;
							return(true);
						case ("btnTastiFunP1R1F6"):
							btnForcing = btnTastiFunP1R1F6_Pagina5;
							return(true);
						case ("btnTastiFunP1R1F7"):
							btnForcing = btnTastiFunP1R1F7_Pagina5;
							return(true);
						case ("btnTastiFunP1R1F8"):
							btnForcing = btnTastiFunP1R1F8_Pagina5;
							return(true);
						case ("btnTastiFunP1R1F9"):
							btnForcing = btnTastiFunP1R1F9_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F2"):
							btnForcing = btnTastiFunP1R2F2_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F3"):
							btnForcing = btnTastiFunP1R2F3_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F4"):
							btnForcing = btnTastiFunP1R2F4_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F5"):
							btnForcing = btnTastiFunP1R2F5_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F6"):
							btnForcing = btnTastiFunP1R2F6_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F8"):
							btnForcing = btnTastiFunP1R2F8_Pagina5;
							return(true);
						case ("btnTastiFunP1R2F9"):
							btnForcing = btnTastiFunP1R2F9_Pagina5;
							return(true);
						case ("btnTastiFunP1R3F2"):
							btnForcing = btnTastiFunP1R3F2_Pagina5;
							return(true);
						case ("btnTastiFunP1R3F3"):
							btnForcing = btnTastiFunP1R3F3_Pagina5;
							return(true);
						case ("btnTastiFunP1R3F4"):
							btnForcing = btnTastiFunP1R3F4_Pagina5;
							return(true);
						case ("btnTastiFunP1R3F5"):
							btnForcing = btnTastiFunP1R3F5_Pagina5;
							return(true);
						// The page 5 New group follows the same order as the earlier pages.
						case ("btnTastiFunNewP1R3F4"):
							btnForcing = btnTastiFunNewP1R3F4_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R1F7"):
							btnForcing = btnTastiFunNewP1R1F7_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R2F6"):
							btnForcing = btnTastiFunNewP1R2F6_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R2F7"):
							btnForcing = btnTastiFunNewP1R2F7_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R3F5"):
							btnForcing = btnTastiFunNewP1R3F5_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R3F6"):
							btnForcing = btnTastiFunNewP1R3F6_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R3F7"):
							btnForcing = btnTastiFunNewP1R3F7_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R5F7"):
							btnForcing = btnTastiFunNewP1R5F7_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F1"):
							btnForcing = btnTastiFunNewP1R6F1_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F2"):
							btnForcing = btnTastiFunNewP1R6F2_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F3"):
							btnForcing = btnTastiFunNewP1R6F3_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F4"):
							btnForcing = btnTastiFunNewP1R6F4_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F5"):
							btnForcing = btnTastiFunNewP1R6F5_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F6"):
							btnForcing = btnTastiFunNewP1R6F6_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R6F7"):
							btnForcing = btnTastiFunNewP1R6F7_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F1"):
							btnForcing = btnTastiFunNewP1R7F1_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F2"):
							btnForcing = btnTastiFunNewP1R7F2_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F3"):
							btnForcing = btnTastiFunNewP1R7F3_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F4"):
							btnForcing = btnTastiFunNewP1R7F4_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F5"):
							btnForcing = btnTastiFunNewP1R7F5_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F6"):
							btnForcing = btnTastiFunNewP1R7F6_Pagina5;
							return(true);
						case ("btnTastiFunNewP1R7F7"):
							btnForcing = btnTastiFunNewP1R7F7_Pagina5;
							return(true);
						// This is the plain P1R4 group, F2 to F7, for page 5.
						case ("btnTastiFunP1R4F2"):
							btnForcing = btnTastiFunP1R4F2_Pagina5;
							return(true);
						case ("btnTastiFunP1R4F3"):
							btnForcing = btnTastiFunP1R4F3_Pagina5;
							return(true);
						case ("btnTastiFunP1R4F4"):
							btnForcing = btnTastiFunP1R4F4_Pagina5;
							return(true);
						case ("btnTastiFunP1R4F5"):
							btnForcing = btnTastiFunP1R4F5_Pagina5;
							return(true);
						case ("btnTastiFunP1R4F6"):
							btnForcing = btnTastiFunP1R4F6_Pagina5;
							return(true);
						case ("btnTastiFunP1R4F7"):
							btnForcing = btnTastiFunP1R4F7_Pagina5;
							return(true);
						// The P2R1 group closes page 5. For example, the call
						// ("btnTastiFunP2R1F2", 5) yields btnTastiFunP2R1F2_Pagina5.
						case ("btnTastiFunP2R1F2"):
							btnForcing = btnTastiFunP2R1F2_Pagina5;
							return(true);
						case ("btnTastiFunP2R1F3"):
							btnForcing = btnTastiFunP2R1F3_Pagina5;
							return(true);
						case ("btnTastiFunP2R1F4"):
							btnForcing = btnTastiFunP2R1F4_Pagina5;
							return(true);
						case ("btnTastiFunP2R1F5"):
							btnForcing = btnTastiFunP2R1F5_Pagina5;
							return(true);
					}
				}
				else if (nPagina == 6)
				{
					// Page 6 is the last branch of the chain. Its switch carries the same labels,
					// bound to the _Pagina6 members.
					switch (sForcing)
					{
						case ("btnTastiFunP1R1F3"):
							btnForcing = btnTastiFunP1R1F3_Pagina6;
							return(true);
						case ("btnTastiFunP1R1F5"):
							btnForcing = btnTastiFunP1R1F5_Pagina6;
							return(true);
						case ("btnTastiFunP1R1F6"):
							btnForcing = btnTastiFunP1R1F6_Pagina6;
							return(true);
						case ("btnTastiFunP1R1F7"):
							btnForcing = btnTastiFunP1R1F7_Pagina6;
							return(true);
						case ("btnTastiFunP1R1F8"):
							btnForcing = btnTastiFunP1R1F8_Pagina6;
							return(true);
						case ("btnTastiFunP1R1F9"):
							btnForcing = btnTastiFunP1R1F9_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F2"):
							btnForcing = btnTastiFunP1R2F2_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F3"):
							btnForcing = btnTastiFunP1R2F3_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F4"):
							btnForcing = btnTastiFunP1R2F4_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F5"):
							btnForcing = btnTastiFunP1R2F5_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F6"):
							btnForcing = btnTastiFunP1R2F6_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F8"):
							btnForcing = btnTastiFunP1R2F8_Pagina6;
							return(true);
						case ("btnTastiFunP1R2F9"):
							btnForcing = btnTastiFunP1R2F9_Pagina6;
							return(true);
						case ("btnTastiFunP1R3F2"):
							btnForcing = btnTastiFunP1R3F2_Pagina6;
							return(true);
						case ("btnTastiFunP1R3F3"):
							btnForcing = btnTastiFunP1R3F3_Pagina6;
							return(true);
						case ("btnTastiFunP1R3F4"):
							btnForcing = btnTastiFunP1R3F4_Pagina6;
							return(true);
						case ("btnTastiFunP1R3F5"):
							btnForcing = btnTastiFunP1R3F5_Pagina6;
							return(true);
						// The page 6 New group, 22 labels, runs from here to NewP1R7F7.
						case ("btnTastiFunNewP1R3F4"):
							btnForcing = btnTastiFunNewP1R3F4_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R1F7"):
							btnForcing = btnTastiFunNewP1R1F7_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R2F6"):
							btnForcing = btnTastiFunNewP1R2F6_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R2F7"):
							btnForcing = btnTastiFunNewP1R2F7_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R3F5"):
							btnForcing = btnTastiFunNewP1R3F5_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R3F6"):
							btnForcing = btnTastiFunNewP1R3F6_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R3F7"):
							btnForcing = btnTastiFunNewP1R3F7_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R5F7"):
							btnForcing = btnTastiFunNewP1R5F7_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F1"):
							btnForcing = btnTastiFunNewP1R6F1_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F2"):
							btnForcing = btnTastiFunNewP1R6F2_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F3"):
							btnForcing = btnTastiFunNewP1R6F3_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F4"):
							btnForcing = btnTastiFunNewP1R6F4_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F5"):
							btnForcing = btnTastiFunNewP1R6F5_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F6"):
							btnForcing = btnTastiFunNewP1R6F6_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R6F7"):
							btnForcing = btnTastiFunNewP1R6F7_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F1"):
							btnForcing = btnTastiFunNewP1R7F1_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F2"):
							btnForcing = btnTastiFunNewP1R7F2_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F3"):
							btnForcing = btnTastiFunNewP1R7F3_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F4"):
							btnForcing = btnTastiFunNewP1R7F4_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F5"):
							btnForcing = btnTastiFunNewP1R7F5_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F6"):
							btnForcing = btnTastiFunNewP1R7F6_Pagina6;
							return(true);
						case ("btnTastiFunNewP1R7F7"):
							btnForcing = btnTastiFunNewP1R7F7_Pagina6;
							return(true);
						// This is the plain P1R4 group for page 6.
						case ("btnTastiFunP1R4F2"):
							btnForcing = btnTastiFunP1R4F2_Pagina6;
							return(true);
						case ("btnTastiFunP1R4F3"):
							btnForcing = btnTastiFunP1R4F3_Pagina6;
							return(true);
						case ("btnTastiFunP1R4F4"):
							btnForcing = btnTastiFunP1R4F4_Pagina6;
							return(true);
						case ("btnTastiFunP1R4F5"):
							btnForcing = btnTastiFunP1R4F5_Pagina6;
							return(true);
						case ("btnTastiFunP1R4F6"):
							btnForcing = btnTastiFunP1R4F6_Pagina6;
							return(true);
						case ("btnTastiFunP1R4F7"):
							btnForcing = btnTastiFunP1R4F7_Pagina6;
							return(true);
						case ("btnTastiFunP2R1F2"):
							btnForcing = btnTastiFunP2R1F2_Pagina6;
							return(true);
						case ("btnTastiFunP2R1F3"):
							btnForcing = btnTastiFunP2R1F3_Pagina6;
							return(true);
						case ("btnTastiFunP2R1F4"):
							btnForcing = btnTastiFunP2R1F4_Pagina6;
							return(true);
						// This is the final label of the page 6 switch and of the method. Any name
						// still unmatched here exits both the switch and the page chain.
						case ("btnTastiFunP2R1F5"):
							btnForcing = btnTastiFunP2R1F5_Pagina6;
							return(true);
					}
				}
			}
			catch ( Exception Ex )
			{
				// The error is shown modally, with the form as owner and the form's caption as the
				// box title. The operator has to dismiss it before execution goes on to return
				// false. Only the exception's message text is shown.
				MessageBox.Show(this, Ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			
			// Three paths reach this line: a page outside 1 to 6, a name not listed for the chosen
			// page, or a caught exception. On each path btnForcing keeps the value it had on
			// entry, because it is assigned only right before a return true.
			return(false);
		}

	}
}
