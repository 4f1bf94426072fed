/*
 * Builds the forcing buttons on up to six ribbon bars from a semicolon-separated list of control
 * names. For each name that matches a control on _Forzature.panel, AggiungePulsantiRibbon looks up
 * that control's AG_aForzature entry once, then runs the same block for page indexes 1 to 6. In
 * each block CercaForzatura decides, through a ref argument, whether a button exists for that
 * page; the button takes the control's text and tag, gets an icon, is placed on rbForcingN or
 * inside gcForcingN according to an AG_aRibbonForzature entry, and EventiForzature attaches its
 * handlers. Any exception is logged and ends the pass.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using DevComponents.DotNetBar;
using System.Resources;

namespace BeamBoard
{
    public partial class BeamMainForm : Office2007RibbonForm
    {
                #region AggiungePulsantiRibbon
        /// <summary>
        /// Aggiunge i pulsanti di forzatura nelle pagine della ribbon
        /// </summary>
        private void AggiungePulsantiRibbon(string sForcing)
        {
            // Everything below runs inside this try, so an exception from any step ends the whole
            // pass and lands in the catch at the end. That includes Trim on a null sForcing and a
            // failed cast of a list element. Buttons already added and bars already made visible
            // before the failure keep their new state, because nothing is undone on the way out.
            try
            {
                // Blank or all-whitespace input returns at once without touching the ribbon, so no
                // bar is made visible and no handler is attached. Only the whole string is trimmed
                // here: "   " returns immediately, while "btnA; " passes this test and is split
                // into "btnA" and " ", and the second entry then matches no control unless one has
                // that exact Name.
                if (sForcing.Trim() == "") return;
                // Entries are not trimmed, so each one must equal a control Name exactly,
                // including case and spaces. With "btnA; btnB" the second entry is " btnB" and is
                // skipped without any message. Two separators in a row, or a trailing one, produce
                // an empty entry, which can only match a control whose Name is also empty. The
                // order of the entries sets the order in which buttons are appended to every bar.
                string[] sSepar = sForcing.Split(';');
                // sIcone serves two roles below: it is the directory that is listed for PNG files,
                // and it is the prefix placed directly in front of each bare file name handed to
                // MainPreview.LoadBMP. Both roles depend on the value it has after the next call.
                string sIcone = AG_sDirIcone;

                // sIcone is passed by ref, so this call may change it before either of its uses.
                // The later expression sIcone + fi.Name forms a usable path only if sIcone ends
                // with a directory separator; with sIcone "icons" and a file A.png, concatenation
                // without a separator would give "iconsA.png" and the load would look in the wrong
                // place.
                Funzioni.AggiungeSep(ref sIcone);
                
                // Stays empty when the folder does not exist, so every icon case scans nothing
                // and then uses its built-in fallback where it has one.
                FileInfo[] aImmagini = new FileInfo[0];

                // Directory.Exists returns false instead of throwing when the path is missing,
                // empty or cannot be accessed, so an unreachable icon folder only disables folder
                // icons and does not stop buttons from being created.
                if (Directory.Exists(sIcone))
                {
                    // Constructing a DirectoryInfo only records the path; the disk is read by
                    // GetFiles on the next statement. If the folder becomes unreadable between the
                    // Exists test and that listing, GetFiles throws and the catch at the end logs
                    // it. Because the listing happens before any control is examined, no button at
                    // all is created in that pass.
                    DirectoryInfo path = new DirectoryInfo(sIcone);
                    // The folder is listed once per call and the same array is reused for every
                    // button on every page, so files added to the folder later are seen only when
                    // the method runs again. GetFiles promises no particular order, which matters
                    // because the prefix scan in each case keeps the last file that matches, not
                    // the first.
                    aImmagini = path.GetFiles("*.png");
                }

                if (_edt.prev != null) { }

                // With _Forzature null nothing is added, no handler is attached and no bar becomes
                // visible; execution simply reaches the end of the method.
                if (_Forzature != null)
                {
                    // The outer loop walks the requested names and the inner loop scans every
                    // control on _Forzature.panel for each of them, so the work grows as names
                    // times controls. A name listed twice, or two controls sharing one Name, runs
                    // the six page blocks twice and can append a second button to the same bars.
                    for (int n = 0; n < sSepar.Length; n++)
                    {
                        // cerca il bottone
                        for (int i = 0; i < _Forzature.panel.Controls.Count; i++)
                        {
                            #region Il bottone esiste
                            // Exact, case-sensitive comparison between the list entry and the
                            // control Name. Only a matching control drives the six page blocks;
                            // its Text becomes caption and tooltip and its Tag is copied onto
                            // every button created for it.
                            if (sSepar[n] == _Forzature.panel.Controls[i].Name)
                            {
                                // This fresh value is what remains when no AG_aForzature entry
                                // matches; the search below restores it after each element that
                                // does not match.
                                BeamMainForm.stForzatura unForc = new BeamMainForm.stForzatura();

                                // Linear search for the AG_aForzature entry whose sNomeTasto
                                // equals the control Name. It breaks on the first hit, so with
                                // duplicate keys the earliest entry wins. If nothing matches,
                                // unForc ends up as a fresh value, so the six icon switches below
                                // find no key of their own for it.
                                for (int y = 0; y < AG_aForzature.Count; y++)
                                {
                                    // AG_aForzature holds plain objects, so each element is cast
                                    // back; an element of any other type throws
                                    // InvalidCastException and the catch at the end stops the
                                    // whole pass.
                                    unForc = (BeamMainForm.stForzatura)AG_aForzature[y];
                                    // Ordinal, case-sensitive equality. Take entries keyed btnA,
                                    // btnB and btnC and a control named btnB. The loop casts btnA,
                                    // misses, resets, casts btnB and breaks at y = 1. unForc then
                                    // holds the btnB entry, and its key and sBmp are used
                                    // unchanged by all six page blocks of this control.
                                    if (unForc.sNomeTasto == _Forzature.panel.Controls[i].Name) break;
                                    // Without this reset, a search that ran off the end would
                                    // leave unForc holding the last element of AG_aForzature, and
                                    // that unrelated entry's key and sBmp would choose the icon.
                                    // Because each miss restores a fresh value, only a matching
                                    // entry can still be in unForc when the loop ends.
                                    unForc = new BeamMainForm.stForzatura();
                                }
                                // Page index 1. CercaForzatura receives the control name and 1 and
                                // returns whether a button exists for this page; btnForcing is
                                // passed by ref, so the call can hand back the object that all
                                // following lines configure and place. When it returns false
                                // nothing is added for page 1, yet rbForcing1 is still made
                                // visible right after this block.
                                if (CercaForzatura(_Forzature.panel.Controls[i].Name, 1, ref btnForcing))
                                {
                                    // With CanCustomize false the button is left out of the bar's
                                    // user customization, so its position stays where this method
                                    // puts it.
                                    btnForcing.CanCustomize = false;
                                    // Together with HotFontBold, set a few lines below, the
                                    // caption is bold both at rest and under the pointer. The two
                                    // states therefore differ only through HotForeColor.
                                    btnForcing.FontBold = true;
                                    // Caption and tooltip both come from the control's Text, so
                                    // renaming the control on the panel changes both at once on
                                    // every page; there is no separate tooltip source.
                                    btnForcing.Text = _Forzature.panel.Controls[i].Text;
                                    // The tooltip repeats the caption word for word. A control
                                    // whose Text is empty gives a button with an empty caption and
                                    // an empty tooltip; nothing here puts the control Name or the
                                    // sNomeTasto key in their place.
                                    btnForcing.Tooltip = _Forzature.panel.Controls[i].Text;
                                    // The button's Tag is the control's Tag object itself,
                                    // assigned as a reference, so every button created for this
                                    // control on any page carries the same Tag.
                                    btnForcing.Tag = _Forzature.panel.Controls[i].Tag;
                                    // Matches FontBold, so the caption keeps the same weight when
                                    // the pointer enters and only its colour changes.
                                    btnForcing.HotFontBold = true;
                                    // While the pointer is over the button its text is drawn bold
                                    // in red; FontBold above already makes the normal state bold,
                                    // so hovering changes only the colour.
                                    btnForcing.HotForeColor = Color.Red;
                                    // icona
                                    Image myImg = null;
                                    // This guard matters: IndexOf with an empty string returns 0,
                                    // so without it an empty sBmp would count as a prefix of every
                                    // PNG and the last file in the listing would become the icon.
                                    // With sBmp empty the switch is skipped and myImg stays null,
                                    // so the button shows text only.
                                    if (unForc.sBmp != "")
                                    {
                                        // The case is chosen by the AG_aForzature key found above,
                                        // not by the page, so all six pages run the same icon
                                        // logic for one control. Only keys listed here search the
                                        // folder; any other key skips the scan and leaves the
                                        // button imageless. Supporting a new key means adding its
                                        // case to all six switches.
                                        switch (unForc.sNomeTasto)
                                        {
                                            // Cases of this first group end with a line that
                                            // assigns a Properties.Resources image when the folder
                                            // gave nothing; cases further down lack that line and
                                            // stay imageless in the same situation. This key falls
                                            // back to _10___LAMA_OFF.
                                            case "btnTastiFunP1R2F3":
                                                // A missing folder leaves the file array empty
                                                // rather than null, so the scan finds nothing and
                                                // the fallback below still applies.
                                                if (aImmagini == null) break;
                                                // The loop never stops at the first hit: every
                                                // matching file is loaded in turn and each load
                                                // overwrites myImg, so the last match in GetFiles
                                                // order wins. With sBmp "LAMA" and files LAMA.png
                                                // and LAMA_OFF.png, both are loaded and the icon
                                                // depends on listing order.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // Only the file name is upper-cased, not sBmp, so a
                                                    // match needs sBmp to be upper case already: "LAMA"
                                                    // matches lama_off.png, which becomes LAMA_OFF.PNG,
                                                    // while "Lama" matches nothing. Only position 0
                                                    // counts, so this is a prefix test and XLAMA.PNG is
                                                    // ignored.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The path is sIcone followed by the bare file name.
                                                        // Whatever LoadBMP returns replaces any earlier
                                                        // image for this button, so a null return after a
                                                        // good load leaves myImg null again.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // The sBmp test repeats the enclosing guard and is
                                                // always true here, so the resource is used exactly
                                                // when myImg is still null after the scan: no file
                                                // name began with sBmp, or the last LoadBMP call
                                                // returned null.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._10___LAMA_OFF;
                                                // Leaving the section sends myImg to the Image
                                                // assignment after the switch, holding whatever the
                                                // scan or the fallback line left in it. No other
                                                // label of this switch runs for the same button,
                                                // because a switch on a string executes at most one
                                                // section.
                                                break;
                                            // Same scan as the case above; when it leaves myImg
                                            // null this key uses _5___LAMA_MAX. Every key in the
                                            // first group maps to its own resource, so no two keys
                                            // share a fallback image.
                                            case "btnTastiFunP1R1F6":
                                                if (aImmagini == null) break;
                                                // The body runs once per PNG in the listing. With
                                                // forty files in the folder, this key costs forty
                                                // prefix tests on each page whose CercaForzatura
                                                // call succeeds, which comes to up to six full scans
                                                // for one control.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // A file name shorter than sBmp can never match. If
                                                    // sBmp were LAMA_MAX and the folder held LAMA.png,
                                                    // the upper-cased LAMA.PNG does not contain
                                                    // LAMA_MAX, so IndexOf returns -1 and the file is
                                                    // passed over.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Only the bare file name is appended. That is
                                                        // enough because DirectoryInfo.GetFiles with just a
                                                        // pattern lists the top folder only, so every
                                                        // FileInfo here lies directly inside sIcone and no
                                                        // subfolder part is ever needed in the path.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Reached after every scan. A missing or empty
                                                // folder, or one with no name starting with sBmp,
                                                // makes this resource the icon.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._5___LAMA_MAX;
                                                // Exit for btnTastiFunP1R1F6 with either a folder
                                                // picture or _5___LAMA_MAX in myImg. The Image
                                                // assignment after the switch is the next statement
                                                // that runs.
                                                break;
                                            // btnTastiFunP1R1F7 falls back to _6___SOLCHI.
                                            // btnTastiFunNewP1R1F7 further down is a different
                                            // string handled by its own case, which has no
                                            // fallback.
                                            case "btnTastiFunP1R1F7":
                                                if (aImmagini == null) break;
                                                // The array is not filtered or reordered between
                                                // sections or pages, so every key is offered the
                                                // same set of files in the same order.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were SOLCHI, the files SOLCHI.png and
                                                    // solchi_on.png would both pass, since their
                                                    // upper-cased names start with SOLCHI. MY_SOLCHI.png
                                                    // would fail, because IndexOf finds SOLCHI at
                                                    // position 3 rather than 0.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // When both of those files match, LoadBMP runs twice
                                                        // and the first result is dropped as soon as the
                                                        // second is assigned. Nothing else in this method
                                                        // keeps a reference to the first result.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // An sBmp with lower-case letters, such as solchi,
                                                // can never occur inside an upper-cased file name.
                                                // For this key such an entry always ends here and
                                                // shows _6___SOLCHI, however many suitable files the
                                                // folder holds.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._6___SOLCHI;
                                                break;
                                            // For this key a folder image, when one loads, always
                                            // takes precedence over _8___INCISORE_OFF; the
                                            // resource is considered only while myImg is null.
                                            case "btnTastiFunP1R1F9":
                                                if (aImmagini == null) break;
                                                // The loop has no early exit. After a match the
                                                // remaining files are still tested, which is what
                                                // lets a later match replace an earlier one.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // IndexOf gives -1 when sBmp is absent and its
                                                    // position otherwise. If sBmp were INCISORE,
                                                    // INCISORE_OFF.PNG gives 0 and is loaded, while
                                                    // OLD_INCISORE.PNG gives 4 and is skipped.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The path is built by plain concatenation rather
                                                        // than Path.Combine. Whatever value sIcone received
                                                        // from Funzioni.AggiungeSep at the start is
                                                        // therefore all that stands between the folder and
                                                        // the file name.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._8___INCISORE_OFF;
                                                // Exit for btnTastiFunP1R1F9. myImg now holds a
                                                // folder image or _8___INCISORE_OFF and goes
                                                // straight to btnForcing.Image.
                                                break;
                                            // Here the built-in image is _12___CSTT. The fallback
                                            // looks only at null, so a file that loads with an
                                            // unexpected pixel size still replaces the resource
                                            // and then drives the container width computed after
                                            // the switch.
                                            case "btnTastiFunP1R2F5":
                                                if (aImmagini == null) break;
                                                // Each fi is a FileInfo created when GetFiles ran,
                                                // and its Name comes from the path recorded then. A
                                                // file renamed after the listing is still offered
                                                // here under its old name, and LoadBMP then receives
                                                // a path that may no longer exist.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // Only an upper-cased copy is compared. fi.Name
                                                    // itself keeps its stored case for the path built on
                                                    // the next line.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Suppose the matches are CSTT_A.png and then
                                                        // CSTT_B.png. A good first load followed by a null
                                                        // second one leaves myImg null, so this key ends
                                                        // with _12___CSTT rather than the CSTT_A picture.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._12___CSTT;
                                                // The picture chosen in this section is also the one
                                                // whose Width feeds the container formula for this
                                                // page, because btnForcing.Image is set from myImg
                                                // right after the switch.
                                                break;
                                            // The switch compares sNomeTasto with each label by
                                            // ordinal, case-sensitive equality, so a key stored
                                            // with different case reaches no case and gets no
                                            // image. This key's fallback is _9___POST_FORMING.
                                            case "btnTastiFunP1R2F2":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R2F2 the listing is walked from
                                                // its first element to its last whatever happens
                                                // inside the body. Only an exception from LoadBMP
                                                // would stop the loop, and that would end the whole
                                                // pass through the outer catch.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were POST, both POST_FORMING.PNG and
                                                    // POSTER.PNG would be accepted, since only the start
                                                    // of the name is compared. The more specific sBmp
                                                    // is, the fewer files compete to be the last match.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each successful load replaces myImg outright.
                                                        // Candidates are never compared by size or name;
                                                        // only their position in the listing decides which
                                                        // one stays.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._9___POST_FORMING;
                                                break;
                                            // _4___BORDI_SPORGENTI is the fallback. A resource
                                            // image carries its own pixel width, which feeds the
                                            // width formula after the switch exactly as a folder
                                            // image would.
                                            case "btnTastiFunP1R1F5":
                                                if (aImmagini == null) break;
                                                // This loop sits inside the page-1 block, so it runs
                                                // only when CercaForzatura returned true for index
                                                // 1. A control without a page-1 button skips this
                                                // scan entirely on that page.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were BORDI and the listing held
                                                    // BORDI_A.png, bordi_b.png and XBORDI.png in that
                                                    // order, the first two would match and the third
                                                    // would fail. myImg would end with the image from
                                                    // bordi_b.png.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The name passed to LoadBMP keeps its listed case,
                                                        // so in that example the path ends in bordi_b.png,
                                                        // not BORDI_B.PNG. The upper-cased form exists only
                                                        // for the comparison.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._4___BORDI_SPORGENTI;
                                                break;
                                            // Fallback _11___PINZE_APERTE_CHIUSE. The scan is
                                            // written out in full in every case, so changing the
                                            // matching rule means editing each case of each of the
                                            // six switches to keep all pages alike.
                                            case "btnTastiFunP1R2F4":
                                                if (aImmagini == null) break;
                                                // unForc is not reassigned anywhere inside this
                                                // loop, so every file for btnTastiFunP1R2F4 is
                                                // tested against the same prefix.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // A file named exactly sBmp plus .png matches, and
                                                    // so does any longer name that begins the same way.
                                                    // Nothing checks that the match ends where the
                                                    // extension begins.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // LoadBMP is called for every match, not just the
                                                        // last one, so each matching file is handed to it
                                                        // even though only the final result is kept.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._11___PINZE_APERTE_CHIUSE;
                                                break;
                                            // _7___ALLINEATORE_ON_OFF is used when no PNG name
                                            // begins with sBmp; a matching file in the folder
                                            // always wins over it.
                                            case "btnTastiFunP1R1F8":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R1F8 this listing is the only
                                                // source of a folder image. The picture can change
                                                // only through the files present and the value of
                                                // sBmp.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // ToUpperInvariant upper-cases by
                                                    // culture-independent rules, so the name being
                                                    // searched does not change with the machine's
                                                    // regional settings.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If LoadBMP returns null for the only matching
                                                        // file, the loop ends with myImg null. The fallback
                                                        // line below then supplies _7___ALLINEATORE_ON_OFF.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._7___ALLINEATORE_ON_OFF;
                                                break;
                                            // btnTastiFunP1R4F7 falls back to _30___PRESSORE,
                                            // while btnTastiFunP1R4F2 to btnTastiFunP1R4F5 further
                                            // down have no resource and stay imageless when no
                                            // file matches.
                                            case "btnTastiFunP1R4F7":
                                                if (aImmagini == null) break;
                                                // The loop never looks at file size, date or
                                                // attributes. Only the file name decides whether a
                                                // file is loaded.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were PRESSORE, both PRESSORE.png and
                                                    // PRESSORE_2.png would match. Which one the button
                                                    // shows depends on which of them GetFiles listed
                                                    // later.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // After a matching load, myImg is no longer null
                                                        // unless that load returned null, and in that case
                                                        // the _30___PRESSORE line below is skipped.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._30___PRESSORE;
                                                break;
                                            // _29___BANDELLE is the built-in image for this key;
                                            // as with every other case, a missing folder still
                                            // reaches the fallback through an empty file array.
                                            case "btnTastiFunP1R4F6":
                                                if (aImmagini == null) break;
                                                // The scan is repeated from scratch for this key on
                                                // every page. With six successful CercaForzatura
                                                // calls and two matching files, LoadBMP runs twelve
                                                // times for one control.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // sBmp is used untrimmed. If sBmp were ' BANDELLE'
                                                    // with a leading space, BANDELLE.PNG gives -1, and
                                                    // only a file name that itself begins with a space
                                                    // could match.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The loaded image replaces any earlier candidate.
                                                        // It is never combined with or compared to
                                                        // _29___BANDELLE; that resource matters only while
                                                        // myImg is null.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._29___BANDELLE;
                                                break;
                                            // btnTastiFunP1R2F6 falls back to
                                            // _13___LASER_RECUPERO_TEMPO; btnTastiFunNewP1R2F6 in
                                            // the lower region is a separate key without a
                                            // fallback.
                                            case "btnTastiFunP1R2F6":
                                                if (aImmagini == null) break;
                                                // Each section is made of the same three parts: its
                                                // label, this scan and, for some keys, a fallback
                                                // line. Keys therefore differ from one another only
                                                // in whether a resource follows the loop and which
                                                // one.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were LASER, both LASER.png and
                                                    // LASER_RECUPERO.png would match, and the icon would
                                                    // follow their listing order. An sBmp of
                                                    // LASER_RECUPERO would narrow the choice to the
                                                    // second file.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Even when this load succeeds for page 1, the same
                                                        // file is loaded again for each later page. Each
                                                        // page's button therefore receives its own LoadBMP
                                                        // result.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._13___LASER_RECUPERO_TEMPO;
                                                break;
                                            // btnTastiFunP1R3F4 uses _15___CARICO_FRONTALE, and is
                                            // distinct from btnTastiFunNewP1R3F4 below, whose
                                            // fallback is _14___PIANI_A_VELO.
                                            case "btnTastiFunP1R3F4":
                                                if (aImmagini == null) break;
                                                // The loop body never modifies aImmagini or sIcone,
                                                // so later sections and pages see both exactly as
                                                // they were after the folder listing at the start.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were CARICO, CARICO_FRONTALE.PNG gives 0
                                                    // and is loaded. SCARICO.PNG gives 1 and is not,
                                                    // even though it contains the same letters.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The image that survives this loop also sets the
                                                        // button's width slot if this page uses a container.
                                                        // A 32-pixel file kept here gives (32 + 5) × 15 + 50
                                                        // = 605 under the fixed count.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._15___CARICO_FRONTALE;
                                                break;
                                            // STEP_BY_STEP is the only fallback here without a
                                            // numeric prefix; it is read by property name like the
                                            // others and behaves the same way.
                                            case "btnTastiFunP1R1F3":
                                                if (aImmagini == null) break;
                                                // The scan runs before the fallback is looked at, so
                                                // STEP_BY_STEP is read only after a scan that left
                                                // myImg null.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were STEP, both STEP_BY_STEP.PNG and
                                                    // STEPPER.PNG would match, because the prefix test
                                                    // does not require a word boundary after sBmp.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // myImg is declared inside this page's block, so a
                                                        // picture found here never carries over into the
                                                        // page-2 block, which starts again from null.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources.STEP_BY_STEP;
                                                break;
                                            // From this case down to the end of the first group no
                                            // case has a fallback line: when no PNG name begins
                                            // with sBmp, myImg stays null and the button shows its
                                            // caption only.
                                            case "btnTastiFunP1R2F8":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R2F8 the folder is the only
                                                // possible source. A missing folder, no name
                                                // starting with sBmp, or an sBmp containing
                                                // lower-case letters all give a caption-only button.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were TAST and the folder held TAST_1.png
                                                    // and TAST_2.png, both would pass. With no fallback
                                                    // behind this loop, the button stays imageless only
                                                    // when no file passes or the last load returns null.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null return from this load is final for this
                                                        // key, because no line after the loop replaces it.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Breaking straight after the scan means an icon for
                                                // this key can come only from the folder.
                                                break;
                                            // Same scan with no resource behind it; a listed key
                                            // like this still differs from an unlisted one,
                                            // because the folder is searched at all.
                                            case "btnTastiFunP1R2F9":
                                                if (aImmagini == null) break;
                                                // The scan for btnTastiFunP1R2F9 still runs when
                                                // sBmp matches nothing. It costs one IndexOf per
                                                // file and then leaves myImg null.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // The file name is upper-cased but sBmp is not, so a
                                                    // mixed-case sBmp such as Tasto9 can never match.
                                                    // This key then has no image on any page.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // When two files share the prefix, which one ends up
                                                        // on the button depends on listing order. Keeping
                                                        // exactly one file per prefix in the folder is what
                                                        // makes the result predictable.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Folder-only icon; if two files share the sBmp
                                            // prefix, the one listed later by GetFiles is the one
                                            // kept.
                                            case "btnTastiFunP1R3F2":
                                                if (aImmagini == null) break;
                                                // Only myImg is written in this loop. btnForcing is
                                                // untouched until the assignment after the switch,
                                                // where a scan that found nothing leads to Image
                                                // being set to null.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // A file name that contains sBmp only later on, such
                                                    // as X_ followed by sBmp, gives an index above 0 and
                                                    // is ignored.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Every section builds the path the same way, sIcone
                                                        // directly followed by the file name, so all keys
                                                        // resolve names against the one folder listed at the
                                                        // start.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Folder-only icon; all files that match are loaded,
                                            // even those later replaced by a later match.
                                            case "btnTastiFunP1R3F3":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R3F3 the scan is the whole icon
                                                // logic. Whatever it leaves, a loaded image or null,
                                                // is what the button shows.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R3 and the folder held R3_ON.png,
                                                    // r3_off.png and OR3.png, the first two would match
                                                    // after upper-casing. OR3.PNG fails with IndexOf 1.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Every match triggers a load, so in that example
                                                        // LoadBMP runs twice for this key on each page and
                                                        // only the second image is kept.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Folder-only icon, chosen by the same upper-case
                                            // prefix test on the file name.
                                            case "btnTastiFunP1R3F5":
                                                if (aImmagini == null) break;
                                                // A key that appears on no label here never reaches
                                                // any scan, even with a valid sBmp, so its button is
                                                // imageless on every page.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // The comparison uses fi.Name, which is the name
                                                    // with its extension and without any folder part.
                                                    // sBmp therefore cannot select files by folder.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A successful load here fixes the icon unless a
                                                        // file listed later also matches.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // First of the btnTastiFunP1R4F keys without a
                                            // fallback; only btnTastiFunP1R4F6 and
                                            // btnTastiFunP1R4F7 above have built-in images.
                                            case "btnTastiFunP1R4F2":
                                                if (aImmagini == null) break;
                                                // btnTastiFunP1R4F2 has no resource behind it. Its
                                                // button shows a picture only when the icon folder
                                                // exists and holds a matching PNG that loads.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were P1R4, the test would also accept
                                                    // files meant for neighbouring keys, such as
                                                    // P1R4F3.PNG, because the prefix check stops where
                                                    // sBmp ends.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With three matches, three images are loaded and
                                                        // only the last one reaches the button.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The label is compared with unForc.sNomeTasto by
                                            // ordinal equality. Nothing trims the key or changes
                                            // its case, so a stored key with a trailing space
                                            // reaches no section.
                                            case "btnTastiFunP1R4F5":
                                                if (aImmagini == null) break;
                                                // This section reads the same array as
                                                // btnTastiFunP1R4F2 above. Both keys end up with the
                                                // same picture if their sBmp values select the same
                                                // last file.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // No fallback follows, so a null return from the
                                                        // last matching load leaves this key's button
                                                        // text-only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Labels can appear in any order: P1R4F3 comes after
                                            // P1R4F5 here, and the switch still finds it, because
                                            // each label is compared as a whole string.
                                            case "btnTastiFunP1R4F3":
                                                if (aImmagini == null) break;
                                                // When the folder was missing, this loop iterates an
                                                // empty array and ends at once, leaving myImg null
                                                // for btnTastiFunP1R4F3.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The path and the matching rule are the same as in
                                                        // every other section, so all keys share one icon
                                                        // folder layout.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Label for btnTastiFunP1R4F4. Like the P1R4F2, P1R4F3
                                            // and P1R4F5 labels, its section has no built-in
                                            // image.
                                            case "btnTastiFunP1R4F4":
                                                if (aImmagini == null) break;
                                                // The loop visits every file even when sBmp is
                                                // longer than any file name, so its cost depends
                                                // only on the number of files.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The loaded image goes straight into myImg. On a
                                                        // container page its Width sets the container's
                                                        // DefaultSize if this button is the last one added
                                                        // there.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // btnTastiFunP2R1F2 to btnTastiFunP2R1F5 are the only
                                            // keys here without P1 in their names; they scan the
                                            // folder like the rest and have no fallback.
                                            case "btnTastiFunP2R1F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were F2, the test would accept F2.PNG and
                                                    // F2_ON.PNG but not P2R1F2.PNG, where F2 starts at
                                                    // index 4.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null from LoadBMP here is final, as no fallback
                                                        // follows for btnTastiFunP2R1F2.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // This label is separate from btnTastiFunP2R1F2
                                            // because matching uses the full string, so a P2R1F3
                                            // key never lands in the section above.
                                            case "btnTastiFunP2R1F3":
                                                if (aImmagini == null) break;
                                                // Only one section runs per switch execution, so no
                                                // value produced by another section is visible here.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Ordinal comparison, so a key stored as
                                            // btntastifunp2r1f4 in lower case would not reach this
                                            // section.
                                            case "btnTastiFunP2R1F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The image loaded here is set on the button after
                                                        // the switch. On a container page its width decides
                                                        // that container's size if no later button is added
                                                        // to it.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last case before the New region; like its neighbours
                                            // it leaves myImg null when nothing matches.
                                            case "btnTastiFunP2R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were P2 and the folder held P2_A.png and
                                                    // p2_b.png, both would match after upper-casing. The
                                                    // p2_b.png image is kept when it is listed second.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // sIcone plus the stored name, for example
                                                        // icons\p2_b.png, is the path passed to LoadBMP.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #region Forzature New
                                            // Keys in this region carry New in their names and are
                                            // separate strings from the similar keys above. Only
                                            // this first one, btnTastiFunNewP1R3F4, has a
                                            // fallback.
                                            case "btnTastiFunNewP1R3F4":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunNewP1R3F4 a matching folder file
                                                // still takes precedence. The _14___PIANI_A_VELO
                                                // line after this loop acts only when the scan
                                                // produced nothing usable.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were PIANI, both PIANI.PNG and
                                                    // PIANI_A_VELO.PNG would pass. If sBmp were VELO,
                                                    // neither would, because VELO starts at a later
                                                    // index.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A folder image loaded here replaces the built-in
                                                        // picture for this key on this page only. Each other
                                                        // page decides again with its own loads.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _14___PIANI_A_VELO is used when the folder has no
                                                // file starting with sBmp; it is the only built-in
                                                // image in the New region.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._14___PIANI_A_VELO;
                                                // Exit with either a folder image or
                                                // _14___PIANI_A_VELO. This is the last section of
                                                // the switch that can end with a picture when no
                                                // file matches.
                                                break;
                                            // From here to the end of the switch no case has a
                                            // fallback, so these keys show an icon only when the
                                            // folder holds a matching file.
                                            case "btnTastiFunNewP1R1F7":
                                                if (aImmagini == null) break;
                                                // The New keys read the same aImmagini as the older
                                                // keys; the New region has no folder of its own.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were NEW, every file whose name starts
                                                    // with NEW would match for this key. The same would
                                                    // hold for any other New key sharing that sBmp, so
                                                    // those keys would show the same picture.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Only a successful final load gives this key a
                                                        // picture; a null return here leaves it
                                                        // caption-only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Compared as a whole string against
                                            // unForc.sNomeTasto, so only an entry keyed exactly
                                            // btnTastiFunNewP1R2F6 runs this section.
                                            case "btnTastiFunNewP1R2F6":
                                                if (aImmagini == null) break;
                                                // For this key the section consists of the folder
                                                // scan alone; nothing after the loop changes myImg.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // Only position 0 counts: if sBmp were R2F6,
                                                    // R2F6.PNG matches and NEWR2F6.PNG does not.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The section for btnTastiFunNewP1R2F7 is built like
                                            // the one for btnTastiFunNewP1R2F6 above: a scan with
                                            // nothing after it.
                                            case "btnTastiFunNewP1R2F7":
                                                if (aImmagini == null) break;
                                                // With an empty listing the body never runs and
                                                // myImg stays null, giving a caption-only button for
                                                // this key.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Matching files are loaded in listing order, and
                                                        // the last one becomes the icon.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Unlike btnTastiFunNewP1R3F4, two sections above,
                                            // this key has no resource after its scan.
                                            case "btnTastiFunNewP1R3F5":
                                                if (aImmagini == null) break;
                                                // If the folder holds ten PNG files and none starts
                                                // with sBmp, the loop makes ten IndexOf calls and
                                                // leaves myImg null.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // LoadBMP receives sIcone followed by the stored
                                                        // file name; the upper-cased form used for matching
                                                        // is never passed on.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Matching is on the whole string, so this label is
                                            // never confused with btnTastiFunNewP1R3F5 or
                                            // btnTastiFunNewP1R3F7.
                                            case "btnTastiFunNewP1R3F6":
                                                if (aImmagini == null) break;
                                                // This key is folder-only: the button gets a picture
                                                // only when at least one name starts with sBmp and
                                                // the last such load succeeds.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last of the New R3 labels in this switch. Its
                                            // section ends right after the scan, with no fallback.
                                            case "btnTastiFunNewP1R3F7":
                                                if (aImmagini == null) break;
                                                // If two New keys share one sBmp, both scans reach
                                                // the same last-matching file, so their buttons show
                                                // the same picture.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // btnTastiFunNewP1R5F7 is the only key whose name
                                            // contains R5; it follows the same folder-only rule.
                                            case "btnTastiFunNewP1R5F7":
                                                if (aImmagini == null) break;
                                                // btnTastiFunNewP1R5F7 scans the shared listing
                                                // exactly like its neighbours; only its label
                                                // differs.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R5, the test would accept R5F7.PNG
                                                    // and R5.PNG, but not NEWR5.PNG, where R5 starts at
                                                    // index 3.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null from this load leaves the button without a
                                                        // picture, since the section ends right after the
                                                        // loop.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The btnTastiFunNewP1R6F1 to btnTastiFunNewP1R6F7
                                            // cases that start here are identical apart from their
                                            // labels; all are folder-only.
                                            case "btnTastiFunNewP1R6F1":
                                                if (aImmagini == null) break;
                                                // Each of the seven New R6 sections scans the whole
                                                // listing, but a control reaches only the one chosen
                                                // by its unForc key.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R6F1, both R6F1.PNG and R6F1_ON.PNG
                                                    // would match, and so would R6F10.PNG, since R6F1 is
                                                    // a prefix of it.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The last of those matches in listing order becomes
                                                        // the icon for btnTastiFunNewP1R6F1.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The section for btnTastiFunNewP1R6F2 is the same
                                            // folder-only scan as for btnTastiFunNewP1R6F1,
                                            // selected only by its own label.
                                            case "btnTastiFunNewP1R6F2":
                                                if (aImmagini == null) break;
                                                // With no PNG files at all the loop body does not
                                                // run and this key stays caption-only.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // When this page's layout entry has a non-zero
                                                        // nTipo, the Width of the picture loaded here feeds
                                                        // the container width formula.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Like every label here, this one appears once in the
                                            // switch, because C# rejects duplicate case labels in
                                            // the same switch.
                                            case "btnTastiFunNewP1R6F3":
                                                if (aImmagini == null) break;
                                                // The scan does not stop at the first match, so for
                                                // this key every matching file is loaded before the
                                                // section ends.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F4":
                                                if (aImmagini == null) break;
                                                // Iteration follows the array order. If the folder
                                                // holds R6F4_A.png and R6F4_B.png and GetFiles lists
                                                // B first, A becomes the icon.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The load result is taken as it is; its size or
                                                        // format is not checked before it goes on the
                                                        // button.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were written in lower case as r6f5, no
                                                    // upper-cased name could contain it, and this key
                                                    // would show no picture on any page.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F6":
                                                if (aImmagini == null) break;
                                                // Each page whose CercaForzatura call succeeds
                                                // repeats this scan. With three such pages, the
                                                // listing is walked three times for this control.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Closes the R6 group; as with the others, the section
                                            // ends right after the scan.
                                            case "btnTastiFunNewP1R6F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R6F7, the test would also accept
                                                    // R6F70.PNG. An sBmp of R6F7_ would exclude that
                                                    // file, but it would then also exclude R6F7.PNG.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The btnTastiFunNewP1R7F1 to btnTastiFunNewP1R7F7
                                            // cases repeat the same folder-only scan.
                                            case "btnTastiFunNewP1R7F1":
                                                if (aImmagini == null) break;
                                                // Each R7 section from here on scans the same
                                                // listing and keeps the last match.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R7F1, R7F1.PNG passes with index 0
                                                    // and NEW_R7F1.PNG fails with index 4.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Whatever is loaded here is only a candidate until
                                                        // the loop finishes; the button receives the final
                                                        // value after the switch.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Matched by whole-string ordinal comparison, so only
                                            // the exact key btnTastiFunNewP1R7F2 enters this
                                            // section.
                                            case "btnTastiFunNewP1R7F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F3":
                                                if (aImmagini == null) break;
                                                // This section is folder-only, so with the icon
                                                // folder missing this key is caption-only on every
                                                // page.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F4":
                                                if (aImmagini == null) break;
                                                // The array scanned here is the same object on every
                                                // page. All pages see the same files in the same
                                                // order and reach the same match for this key.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null load here is not replaced, so the button
                                                        // for btnTastiFunNewP1R7F4 then shows text only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R7, it would accept every R7 file
                                                    // alike, from R7F1.PNG to R7F7.PNG, and the last one
                                                    // listed would become this key's icon.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With sIcone icons\ and a file r7f6.png, LoadBMP
                                                        // receives icons\r7f6.png.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last case of the switch; a key missing from every
                                            // label skips the scan entirely and keeps myImg null.
                                            case "btnTastiFunNewP1R7F7":
                                                if (aImmagini == null) break;
                                                // Final scan of the page-1 switch. After it the
                                                // switch ends, and the Image assignment runs for
                                                // every key, listed or not.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #endregion
                                        }
                                    }

                                    // Assigned even when myImg is null, which clears any image the
                                    // button object already had, so the image shown always matches
                                    // this lookup.
                                    btnForcing.Image = myImg;

                                    // The layout entry for page index 1 is the one whose nPagina
                                    // is 5; pages 2 to 5 use nPagina 4, 3, 2 and 1, and page 6
                                    // uses nPagina 6. The same entry decides both where the button
                                    // goes and how the container width is computed.
                                    BeamMainForm.stRibbonForzatura ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    // The search breaks on the first entry with the wanted
                                    // nPagina; with none, ribbFrz ends as a freshly
                                    // constructed value.
                                    for (int k = 0; k < AG_aRibbonForzature.Count; k++)
                                    {
                                        // AG_aRibbonForzature also holds objects that are cast
                                        // back one by one. An element of another type throws
                                        // InvalidCastException here, after the page-1 image has
                                        // been set but before the button is placed, and the outer
                                        // catch ends the pass.
                                        ribbFrz = (BeamMainForm.stRibbonForzatura)AG_aRibbonForzature[k];
                                        // Matching on nPagina 5 ties rbForcing1 and gcForcing1 to
                                        // that entry; changing this number moves the page-1
                                        // buttons onto another entry's layout.
                                        if (ribbFrz.nPagina == 5) break;
                                        // The reset keeps a final non-matching entry from deciding
                                        // nTipo and nPulsantiForzature. With entries for nPagina
                                        // 1, 5 and 2 in that order, the loop stops at the second
                                        // and ribbFrz holds it.
                                        ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    }
                                    // nTipo 0 puts the button straight into rbForcing1's item
                                    // list; any other value nests it in gcForcing1 and resizes
                                    // that container first.
                                    if (ribbFrz.nTipo == 0)
                                    {
                                        // Added without any width setting; the bar arranges its
                                        // items, and gcForcing1 is left untouched on this path.
                                        rbForcing1.Items.Add(btnForcing);
                                    }
                                    else
                                    {
                                        // 845 equals 53 × 15 + 50: the no-image formula below with
                                        // a 53-pixel slot per button and a count of 15, used when
                                        // the button has no image.
                                        int w = 845;
                                        // With an image each slot is the image width plus 5 (4 +
                                        // 1): a 32-pixel icon gives 37 × 15 + 50 = 605, and a
                                        // 48-pixel icon gives 53 × 15 + 50 = 845, the same as the
                                        // no-image default.
                                        if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * 15 + 50;
                                        // When AG_bRibbonForzature is false the fixed count of 15
                                        // is replaced by nPulsantiForzature from the layout entry,
                                        // in both the no-image and the image formula.
                                        if (!AG_bRibbonForzature)
                                        {
                                            // Example: nPulsantiForzature 8 and no image gives 53
                                            // × 8 + 50 = 474; a count of 0 leaves just the
                                            // 50-pixel margin.
                                            w = 53 * ribbFrz.nPulsantiForzature + 50;
                                            // With a 32-pixel image and nPulsantiForzature 8: (32
                                            // + 5) × 8 + 50 = 346.
                                            if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * ribbFrz.nPulsantiForzature + 50;
                                        }
                                        // DefaultSize is overwritten for every button added here,
                                        // so the container's final width comes from the last
                                        // button's image. Adding a 48-pixel, an imageless and then
                                        // a 32-pixel button gives 845, 845 and finally 605. The
                                        // height is given as 0.
                                        gcForcing1.DefaultSize = new Size(w, 0);
                                        // The button is appended after the resize, so it sits
                                        // after the buttons added for earlier names in sForcing.
                                        gcForcing1.SubItems.Add(btnForcing);
                                    }
                                    // Handlers are attached only after the button is placed, and
                                    // only when CercaForzatura succeeded for page index 1; the
                                    // same name and index are passed, and btnForcing goes by ref
                                    // again.
                                    EventiForzature(_Forzature.panel.Controls[i].Name, 1, ref btnForcing);
                                }
                                // Runs whether or not a button was found for page index 1, so any
                                // name that matches a control makes rbForcing1 visible, even with
                                // no button on it. Nothing here ever hides a bar.
                                rbForcing1.Visible = true; 
                                // Page index 2 repeats the page-1 block. unForc is not searched
                                // again, so the key and sBmp found for this control are reused,
                                // and the button CercaForzatura returns for index 2 gets the same
                                // caption, tag and icon logic. Edits to the page-1 block usually
                                // need copying here and into the four blocks after it.
                                if (CercaForzatura(_Forzature.panel.Controls[i].Name, 2, ref btnForcing))
                                {
                                    // Every setting is applied again because the ref call above
                                    // may hand back a different button object for this page, which
                                    // would otherwise keep its own defaults.
                                    btnForcing.CanCustomize = false;
                                    // btnForcing is not declared in this method yet is passed by
                                    // ref, which C# allows only for variables, so it is a field.
                                    // The object it held after page 1 is what CercaForzatura
                                    // receives for index 2.
                                    btnForcing.FontBold = true;
                                    // Text and tooltip come from the same control as on page 1, so
                                    // a control listed once yields identically labelled buttons on
                                    // every page where CercaForzatura succeeds.
                                    btnForcing.Text = _Forzature.panel.Controls[i].Text;
                                    // Tooltip and caption come from one Text here too, so editing
                                    // the control's Text before this method runs changes both on
                                    // page 2.
                                    btnForcing.Tooltip = _Forzature.panel.Controls[i].Text;
                                    // The same Tag object as on the page-1 button. Code that reads
                                    // Tag from any of these buttons gets one shared instance.
                                    btnForcing.Tag = _Forzature.panel.Controls[i].Tag;
                                    // As on page 1, hover changes only the colour, not the weight.
                                    btnForcing.HotFontBold = true;
                                    // Same hover colour as page 1; pages have no separate styling.
                                    btnForcing.HotForeColor = Color.Red;
                                    // icona
                                    Image myImg = null;
                                    // Same sBmp guard as page 1. The outcome depends only on the
                                    // AG_aForzature entry, so if page 1 got no icon because sBmp
                                    // was empty, no page gets one.
                                    if (unForc.sBmp != "")
                                    {
                                        // Case list and fallbacks match page 1 exactly; if they
                                        // drift apart, one forcing would show different icons on
                                        // different pages.
                                        switch (unForc.sNomeTasto)
                                        {
                                            // unForc is unchanged since page 1, so for a given
                                            // control the page-2 switch selects the same section
                                            // as page 1 did.
                                            case "btnTastiFunP1R2F3":
                                                if (aImmagini == null) break;
                                                // The file array listed at the start is scanned
                                                // again, and every matching file is loaded anew for
                                                // this page; no image loaded for page 1 is reused
                                                // here.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were LAMA and the folder held LAMA.png and
                                                    // lama_x.png, both would match here exactly as they
                                                    // did for page 1.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // LoadBMP is called again here rather than reusing
                                                        // the page-1 myImg, which was scoped to that block.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Because the file array and sBmp are the same as on
                                                // page 1, a key that needed its fallback there needs
                                                // it here too, so both pages show _10___LAMA_OFF.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._10___LAMA_OFF;
                                                // Ends the page-2 section for btnTastiFunP1R2F3;
                                                // myImg goes to btnForcing.Image just after the
                                                // switch.
                                                break;
                                            // For one control the same label is selected on every
                                            // page whose block runs, because the key comes from
                                            // unForc and not from the page.
                                            case "btnTastiFunP1R1F6":
                                                if (aImmagini == null) break;
                                                // The listing is walked again for page 2. With
                                                // twenty files and both pages active, that is forty
                                                // prefix tests for this control.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._5___LAMA_MAX;
                                                break;
                                            // Distinct from btnTastiFunNewP1R1F7 in the New region
                                            // of this switch, which has no fallback.
                                            case "btnTastiFunP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If sBmp were SOLCHI and only MY_SOLCHI.png
                                                        // existed, nothing would load here, and the fallback
                                                        // below would give _6___SOLCHI for page 2 as well.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._6___SOLCHI;
                                                break;
                                            case "btnTastiFunP1R1F9":
                                                if (aImmagini == null) break;
                                                // Array, order and sBmp are the same as on page 1,
                                                // so the scan can only differ from page 1 if LoadBMP
                                                // answers differently for the same file.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._8___INCISORE_OFF;
                                                break;
                                            case "btnTastiFunP1R2F5":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R2F5, the page-2 container width
                                                // uses the width of the image chosen here when the
                                                // nPagina 4 entry has a non-zero nTipo.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Suppose CSTT.png, 32 pixels wide, then CSTT_L.png,
                                                        // 48 pixels wide, both match. The 48-pixel picture
                                                        // is kept, and with the fixed count it gives (48 +
                                                        // 5) × 15 + 50 = 845.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _12___CSTT again; the resource choice is tied to
                                                // the key, never to the page index.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._12___CSTT;
                                                break;
                                            // Compared as a whole string, so only the exact key
                                            // btnTastiFunP1R2F2 runs this page-2 section.
                                            case "btnTastiFunP1R2F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were POST, both POST_FORMING.PNG and
                                                    // POSTA.PNG would pass. Which one ends up on the
                                                    // page-2 button follows the listing order.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._9___POST_FORMING;
                                                break;
                                            case "btnTastiFunP1R1F5":
                                                if (aImmagini == null) break;
                                                // An empty listing skips the loop body here, leaving
                                                // the _4___BORDI_SPORGENTI line to set the picture.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The last matching load is the candidate; the
                                                        // fallback line below checks only whether it is
                                                        // null.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._4___BORDI_SPORGENTI;
                                                break;
                                            case "btnTastiFunP1R2F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were PINZE, both PINZE_APERTE.png and
                                                    // PINZE_CHIUSE.png would match, and the one listed
                                                    // later wins on this page as on page 1.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._11___PINZE_APERTE_CHIUSE;
                                                break;
                                            case "btnTastiFunP1R1F8":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With sIcone icons\ and a matching file
                                                        // allineatore.png, LoadBMP receives
                                                        // icons\allineatore.png in its stored spelling.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._7___ALLINEATORE_ON_OFF;
                                                break;
                                            case "btnTastiFunP1R4F7":
                                                if (aImmagini == null) break;
                                                // If the folder is missing, this loop iterates an
                                                // empty array and the _30___PRESSORE line decides
                                                // the picture.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // btnTastiFunP1R4F7 falls back to _30___PRESSORE on
                                                // this page as well.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._30___PRESSORE;
                                                break;
                                            case "btnTastiFunP1R4F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were BAND, both BANDELLE.PNG and BAND2.PNG
                                                    // would match. The _29___BANDELLE fallback is then
                                                    // reached only when neither file exists or the last
                                                    // load returns null.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._29___BANDELLE;
                                                break;
                                            // The fallback for btnTastiFunP1R2F6,
                                            // _13___LASER_RECUPERO_TEMPO, is the same as on page
                                            // 1.
                                            case "btnTastiFunP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A successful load here means the resource is not
                                                        // used on this page.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._13___LASER_RECUPERO_TEMPO;
                                                break;
                                            case "btnTastiFunP1R3F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were CARICO_FRONTALE, only names beginning
                                                    // with exactly those characters pass. CARICO.PNG is
                                                    // shorter and fails with -1.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._15___CARICO_FRONTALE;
                                                break;
                                            // This is the last section of the first group on this
                                            // page with a resource fallback.
                                            case "btnTastiFunP1R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each match overwrites the previous candidate; the
                                                        // STEP_BY_STEP line after the loop looks only at the
                                                        // final one.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources.STEP_BY_STEP;
                                                break;
                                            // From here on the cases of this switch carry no
                                            // fallback, as in the page-1 switch.
                                            case "btnTastiFunP1R2F8":
                                                if (aImmagini == null) break;
                                                // btnTastiFunP1R2F8 has no fallback, so its page-2
                                                // button has a picture only if a file matches, just
                                                // as on page 1.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null return from the last matching load is kept,
                                                        // because the section ends without any replacement.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R2F9":
                                                if (aImmagini == null) break;
                                                // With a missing folder this loop has nothing to
                                                // visit, and the key stays caption-only on this
                                                // page.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R3F2, R3F2.PNG matches and
                                                    // NEWR3F2.PNG does not. The New keys elsewhere in
                                                    // this switch have no effect on what this section
                                                    // loads.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The loaded picture stays only a candidate until
                                                        // the loop has gone through every file.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F5":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R3F5 the page-2 result equals the
                                                // page-1 result when LoadBMP answers the same for
                                                // the same path, because nothing else that feeds
                                                // this loop changes.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // No resource follows this scan, so the page-2 button
                                            // for btnTastiFunP1R4F2 shows an image only from the
                                            // folder.
                                            case "btnTastiFunP1R4F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // A name such as P1R4F2_OLD.png also matches an sBmp
                                                    // of P1R4F2, since the test stops where sBmp ends.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If no later file matches, this image becomes the
                                                        // button's picture after the switch.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The order of labels has no effect on which section
                                            // is chosen.
                                            case "btnTastiFunP1R4F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F4":
                                                if (aImmagini == null) break;
                                                // The loop for btnTastiFunP1R4F4 keeps going after a
                                                // match and tests the remaining files.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The btnTastiFunP2R1 keys are handled on page index 2
                                            // exactly as on the other pages; the P2 in their names
                                            // plays no part in where the button is placed.
                                            case "btnTastiFunP2R1F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were P2R1F2, names such as P2R1F2.PNG and
                                                    // P2R1F2_ON.PNG would match. Case in the stored name
                                                    // does not matter, because it is upper-cased first.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // A separate section from btnTastiFunP2R1F2, because
                                            // the full strings differ.
                                            case "btnTastiFunP2R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Whatever this load returns becomes the candidate,
                                                        // with no fallback behind it.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With sIcone icons\ and the file p2r1f4.png, the
                                                        // path passed to LoadBMP is icons\p2r1f4.png.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If two files share the prefix, the one later in
                                                    // the listing becomes this key's picture on page 2.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #region Forzature New
                                            // The New region on this page repeats page 1 case for
                                            // case, with _14___PIANI_A_VELO as its only fallback.
                                            case "btnTastiFunNewP1R3F4":
                                                if (aImmagini == null) break;
                                                // A matching file overrides _14___PIANI_A_VELO here
                                                // exactly as on page 1.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Only a null result after the whole scan lets the
                                                        // resource line below act.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Used only when the folder scan for
                                                // btnTastiFunNewP1R3F4 leaves myImg null.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._14___PIANI_A_VELO;
                                                break;
                                            // This key is distinct from btnTastiFunP1R1F7 and has
                                            // no resource behind its scan.
                                            case "btnTastiFunNewP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null return here leaves the page-2 button
                                                        // text-only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F6":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunNewP1R2F6 the page-2 outcome
                                                // depends only on sBmp and the listing, as on page
                                                // 1.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R2F7, both R2F7.PNG and R2F7B.PNG
                                                    // would pass, since the test checks only the start
                                                    // of the name.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F5":
                                                if (aImmagini == null) break;
                                                // An empty listing means this loop does nothing, and
                                                // the key stays caption-only.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The key must equal btnTastiFunNewP1R3F7 exactly,
                                            // with ordinal comparison.
                                            case "btnTastiFunNewP1R3F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R5F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R5F7 and the folder held r5f7.png,
                                                    // the upper-cased R5F7.PNG matches at 0, and the
                                                    // stored name r5f7.png goes into the path.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F1":
                                                if (aImmagini == null) break;
                                                // On page 2 the R6 sections repeat page 1, and
                                                // whichever one the key selects scans every file.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R6F3, both R6F3.PNG and R6F30.PNG
                                                    // would match, and the one listed later would become
                                                    // the icon.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each match calls LoadBMP; with three matches for
                                                        // btnTastiFunNewP1R6F5, three loads happen on this
                                                        // page alone.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last of the R6 labels; its section ends right after
                                            // the scan.
                                            case "btnTastiFunNewP1R6F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F1":
                                                if (aImmagini == null) break;
                                                // The R7 sections start here on page 2, and each
                                                // ends right after its scan.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R7F3, NEWR7F3.PNG gives 3 and fails,
                                                    // while R7F3_X.PNG gives 0 and passes.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null return from the final matching load is kept
                                                        // for this key.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Final label of this switch; a key not matched by now
                                            // leaves myImg null.
                                            case "btnTastiFunNewP1R7F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // End of the page-2 switch; a key not listed here
                                                // reaches this point with myImg still null.
                                                break;
                                            #endregion
                                        }
                                    }

                                    // Written even when null, so a button object reused from an
                                    // earlier page loses an image it had there.
                                    btnForcing.Image = myImg;

                                    // Page index 2 takes its layout from the entry whose nPagina
                                    // is 4.
                                    BeamMainForm.stRibbonForzatura ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    // The layout lookup is repeated for every matched control on
                                    // this page, although its result depends only on
                                    // AG_aRibbonForzature. With ten controls matched, this loop
                                    // runs ten times for page 2.
                                    for (int k = 0; k < AG_aRibbonForzature.Count; k++)
                                    {
                                        // An element that is not a stRibbonForzatura throws here.
                                        // The outer catch then ends the pass, and the page-2
                                        // button has been configured but is neither placed nor
                                        // given handlers.
                                        ribbFrz = (BeamMainForm.stRibbonForzatura)AG_aRibbonForzature[k];
                                        // The first entry with nPagina 4 wins; later entries with
                                        // the same value are never read.
                                        if (ribbFrz.nPagina == 4) break;
                                        // Without this reset, an AG_aRibbonForzature with no
                                        // nPagina 4 entry would leave its last element in ribbFrz,
                                        // and that entry's nTipo and count would shape page 2.
                                        ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    }
                                    // The nTipo of the nPagina 4 entry alone decides between
                                    // rbForcing2 and gcForcing2, independently of the layout
                                    // chosen for any other page.
                                    if (ribbFrz.nTipo == 0)
                                    {
                                        // Direct placement on rbForcing2; gcForcing2's size is
                                        // left as it was.
                                        rbForcing2.Items.Add(btnForcing);
                                    }
                                    else
                                    {
                                        // If the last button added to gcForcing2 has no picture,
                                        // 845 is the value that remains. A 24-pixel button
                                        // followed by an imageless one sets 485 and then 845.
                                        int w = 845;
                                        // With a 24-pixel image: (24 + 5) × 15 + 50 = 485,
                                        // narrower than the 845 default used for imageless
                                        // buttons.
                                        if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * 15 + 50;
                                        // AG_bRibbonForzature is read afresh for every button, but
                                        // nothing in this method changes it, so all pages follow
                                        // the same rule within one pass.
                                        if (!AG_bRibbonForzature)
                                        {
                                            // The count comes straight from the layout entry. With
                                            // nPulsantiForzature -1 the result is 53 × -1 + 50 =
                                            // -3, and that value is passed to Size as it is.
                                            w = 53 * ribbFrz.nPulsantiForzature + 50;
                                            // nPulsantiForzature 6 with a 40-pixel image: (40 + 5)
                                            // × 6 + 50 = 320.
                                            if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * ribbFrz.nPulsantiForzature + 50;
                                        }
                                        // Only gcForcing2 is resized; each page has its own
                                        // container, so widths set on other pages are unaffected.
                                        gcForcing2.DefaultSize = new Size(w, 0);
                                        // Appended in the same name order as page 1, so buttons on
                                        // both pages line up by position in sForcing.
                                        gcForcing2.SubItems.Add(btnForcing);
                                    }
                                    // Page index 2 is passed to EventiForzature together with the
                                    // control name, mirroring the CercaForzatura call for this
                                    // page.
                                    EventiForzature(_Forzature.panel.Controls[i].Name, 2, ref btnForcing);
                                }
                                // Set for every matched control regardless of CercaForzatura's
                                // result for index 2.
                                rbForcing2.Visible = true;
                                // Page index 3. Same sequence again: CercaForzatura with index 3,
                                // button settings copied from the control, icon from the shared
                                // unForc entry, layout from the entry with nPagina 3, then
                                // handlers.
                                if (CercaForzatura(_Forzature.panel.Controls[i].Name, 3, ref btnForcing))
                                {
                                    // Customization stays disabled on every page; no page block
                                    // differs in this setting.
                                    btnForcing.CanCustomize = false;
                                    btnForcing.FontBold = true;
                                    // The caption is read from the panel control at this moment.
                                    // Later changes to that control's Text do not reach the
                                    // button, because only the current string is assigned here.
                                    btnForcing.Text = _Forzature.panel.Controls[i].Text;
                                    btnForcing.Tooltip = _Forzature.panel.Controls[i].Text;
                                    // The Tag object handed to this page's button is the same one
                                    // given to the buttons on pages 1 and 2.
                                    btnForcing.Tag = _Forzature.panel.Controls[i].Tag;
                                    btnForcing.HotFontBold = true;
                                    btnForcing.HotForeColor = Color.Red;
                                    // icona
                                    Image myImg = null;
                                    // An empty sBmp skips the whole switch here as on the other
                                    // pages; the button then has no image and, in the container
                                    // path, the no-image width formula applies.
                                    if (unForc.sBmp != "")
                                    {
                                        // Same keys, same order, same fallbacks as the two
                                        // switches above.
                                        switch (unForc.sNomeTasto)
                                        {
                                            // The first group's fallbacks start here;
                                            // _10___LAMA_OFF again for this key.
                                            case "btnTastiFunP1R2F3":
                                                if (aImmagini == null) break;
                                                // A fresh pass over the shared file array; every
                                                // file whose upper-cased name starts with sBmp is
                                                // loaded once more for page 3.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // The prefix test is unchanged: only files whose
                                                    // upper-cased names start with sBmp at position 0
                                                    // qualify.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each successful match replaces myImg, so when
                                                        // several files qualify the last one listed wins,
                                                        // just as on the earlier pages.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Fires after a full scan that found nothing
                                                // usable, including the empty scan of a missing folder.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._10___LAMA_OFF;
                                                // Leaves the page-3 section for btnTastiFunP1R2F3
                                                // with a folder picture or _10___LAMA_OFF in myImg.
                                                break;
                                            // This section is reached only for a control whose
                                            // AG_aForzature entry has exactly this key.
                                            case "btnTastiFunP1R1F6":
                                                if (aImmagini == null) break;
                                                // This is the third walk of the listing for this
                                                // control when pages 1 to 3 all have buttons. With
                                                // fifty files, that makes 150 IndexOf calls so far.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._5___LAMA_MAX;
                                                break;
                                            // The fallback for this key on page 3 is _6___SOLCHI,
                                            // as on the earlier pages.
                                            case "btnTastiFunP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were SOLCHI, SOLCHI_ON.PNG gives 0 and
                                                    // passes, while XSOLCHI.PNG gives 1 and fails.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._6___SOLCHI;
                                                break;
                                            case "btnTastiFunP1R1F9":
                                                if (aImmagini == null) break;
                                                // btnTastiFunP1R1F9 scans here with the same inputs
                                                // as on pages 1 and 2, so with an unchanged folder
                                                // it picks the same file.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._8___INCISORE_OFF;
                                                break;
                                            // Its picture width feeds the page-3 container formula
                                            // when the nPagina 3 entry has a non-zero nTipo.
                                            case "btnTastiFunP1R2F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A 30-pixel picture kept here leads to (30 + 5) ×
                                                        // 15 + 50 = 575 under the fixed count.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._12___CSTT;
                                                break;
                                            case "btnTastiFunP1R2F2":
                                                if (aImmagini == null) break;
                                                // All files are tested, even after a hit.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._9___POST_FORMING;
                                                break;
                                            case "btnTastiFunP1R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were BORDI_SPORGENTI and the folder held
                                                    // only BORDI.png, the shorter name would fail and
                                                    // the resource below would be used.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._4___BORDI_SPORGENTI;
                                                break;
                                            case "btnTastiFunP1R2F4":
                                                if (aImmagini == null) break;
                                                // The listing walked here was built once, before the
                                                // outer loops, so its length stays fixed for the
                                                // whole pass.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._11___PINZE_APERTE_CHIUSE;
                                                break;
                                            // The fallback for btnTastiFunP1R1F8 on page 3 is
                                            // _7___ALLINEATORE_ON_OFF.
                                            case "btnTastiFunP1R1F8":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were ALLINEATORE, both ALLINEATORE.PNG and
                                                    // ALLINEATORE_ON.PNG would match, and listing order
                                                    // would pick between them.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._7___ALLINEATORE_ON_OFF;
                                                break;
                                            case "btnTastiFunP1R4F7":
                                                if (aImmagini == null) break;
                                                // The built-in _30___PRESSORE is used behind this
                                                // scan only when myImg is still null.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._30___PRESSORE;
                                                break;
                                            case "btnTastiFunP1R4F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were BANDELLE, the name BANDELLE_V2.PNG
                                                    // would match as well as BANDELLE.PNG.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._29___BANDELLE;
                                                break;
                                            case "btnTastiFunP1R2F6":
                                                if (aImmagini == null) break;
                                                // An empty listing leaves myImg null after this
                                                // loop, and the _13___LASER_RECUPERO_TEMPO line
                                                // takes over.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._13___LASER_RECUPERO_TEMPO;
                                                break;
                                            // btnTastiFunP1R3F4 on page 3 again falls back to
                                            // _15___CARICO_FRONTALE.
                                            case "btnTastiFunP1R3F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If this is the last matching load and it returns
                                                        // null, _15___CARICO_FRONTALE follows.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._15___CARICO_FRONTALE;
                                                break;
                                            // STEP_BY_STEP is the fallback for btnTastiFunP1R1F3
                                            // on this page too.
                                            case "btnTastiFunP1R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each match replaces the candidate; STEP_BY_STEP is
                                                        // read only if no image remains.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources.STEP_BY_STEP;
                                                break;
                                            // Start of the keys without a fallback in this switch;
                                            // a missing matching file leaves a text-only button.
                                            case "btnTastiFunP1R2F8":
                                                if (aImmagini == null) break;
                                                // btnTastiFunP1R2F8 is folder-only, so a missing
                                                // folder leaves this page-3 button without a
                                                // picture.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R2F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R2F9 and the folder held R2F9.png and
                                                    // R2F90.png, both would pass and the one listed
                                                    // later would win.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The stored name, not the upper-cased one, is
                                                        // appended to sIcone here.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F3":
                                                if (aImmagini == null) break;
                                                // With an unchanged listing and consistent LoadBMP
                                                // results, the page-3 result for btnTastiFunP1R3F3
                                                // matches pages 1 and 2.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Folder-only key; no resource follows the scan.
                                            case "btnTastiFunP1R4F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were P1R4, it would also catch files meant
                                                    // for P1R4F3 to P1R4F5, so neighbouring keys could
                                                    // share a picture.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null from this load leaves the page-3 button for
                                                        // btnTastiFunP1R4F5 text-only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F3":
                                                if (aImmagini == null) break;
                                                // Nothing in the loop depends on the page, so page 3
                                                // gets the same candidates as every other page.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The btnTastiFunP2R1 keys follow; folder-only, as
                                            // elsewhere.
                                            case "btnTastiFunP2R1F2":
                                                if (aImmagini == null) break;
                                                // The P2R1 keys are scanned on page 3 exactly like
                                                // the P1 keys.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // sIcone plus the stored file name, as for every key
                                                        // on every page.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were P2R1F3, both P2R1F3.PNG and
                                                    // P2R1F30.PNG would pass, since only the start of
                                                    // the name is compared.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // This is the last section before the New region;
                                            // nothing after the loop changes myImg.
                                            case "btnTastiFunP2R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #region Forzature New
                                            // The New region of the page-3 switch; only this first
                                            // key has a fallback.
                                            case "btnTastiFunNewP1R3F4":
                                                if (aImmagini == null) break;
                                                // A matching file here takes precedence over
                                                // _14___PIANI_A_VELO.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _14___PIANI_A_VELO, applied under the same null
                                                // test as every other fallback.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._14___PIANI_A_VELO;
                                                break;
                                            // Folder-only on page 3; a null final load leaves the
                                            // button without a picture.
                                            case "btnTastiFunNewP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R1F7, NEWR1F7.PNG gives 3 and fails,
                                                    // while R1F7.PNG gives 0 and passes.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null result here leaves the page-3 button
                                                        // without a picture.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F7":
                                                if (aImmagini == null) break;
                                                // With the folder missing, this loop visits nothing.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // The prefix test ignores the rest of the name, so
                                                    // an sBmp of R3F5 matches both R3F5.PNG and
                                                    // R3F5_OLD.PNG.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last of the New R3 labels on this page.
                                            case "btnTastiFunNewP1R3F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // btnTastiFunNewP1R5F7 is folder-only on this page as
                                            // on the others.
                                            case "btnTastiFunNewP1R5F7":
                                                if (aImmagini == null) break;
                                                // The same scan as the other New keys, with nothing
                                                // after the loop.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The scan chooses among all files that start with
                                            // this key's sBmp.
                                            case "btnTastiFunNewP1R6F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R6F3, R6F3.PNG passes and XR6F3.PNG
                                                    // fails with index 1.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each load for btnTastiFunNewP1R6F5 replaces the
                                                        // previous one.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last of the R6 labels on page 3.
                                            case "btnTastiFunNewP1R6F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The R7 labels begin here on page 3, all folder-only.
                                            case "btnTastiFunNewP1R7F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were written in mixed case, for example
                                                    // R7f3, no upper-cased name would contain it and
                                                    // nothing would load.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The last matching load for btnTastiFunNewP1R7F5 is
                                                        // what the page-3 button shows.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Final label of the page-3 switch.
                                            case "btnTastiFunNewP1R7F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #endregion
                                        }
                                    }

                                    // Null clears the button's image; the image width read below
                                    // then comes from whatever image this page's lookup produced.
                                    btnForcing.Image = myImg;

                                    // Page index 3 is the one place among pages 1 to 5 where the
                                    // nPagina searched for is the same as the page index.
                                    BeamMainForm.stRibbonForzatura ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    // If AG_aRibbonForzature is empty, the loop body never runs
                                    // and ribbFrz keeps the fresh value made just above. Page 3's
                                    // nTipo and count then come from that fresh value.
                                    for (int k = 0; k < AG_aRibbonForzature.Count; k++)
                                    {
                                        // Cast from object, as for the other pages; an element of
                                        // the wrong type throws, and the outer catch ends the
                                        // pass.
                                        ribbFrz = (BeamMainForm.stRibbonForzatura)AG_aRibbonForzature[k];
                                        // Break on nPagina 3; without a match a freshly
                                        // constructed value supplies nTipo and
                                        // nPulsantiForzature.
                                        if (ribbFrz.nPagina == 3) break;
                                        // The reset after each miss means that only the nPagina 3
                                        // entry, if one exists, remains when the loop ends.
                                        ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    }
                                    // nTipo 0 sends the button to rbForcing3; other values go
                                    // through the width calculation into gcForcing3.
                                    if (ribbFrz.nTipo == 0)
                                    {
                                        // Direct placement on rbForcing3 with no resize.
                                        rbForcing3.Items.Add(btnForcing);
                                    }
                                    else
                                    {
                                        // Default width for an imageless button with the fixed
                                        // count of 15.
                                        int w = 845;
                                        // With a 16-pixel image: (16 + 5) × 15 + 50 = 365.
                                        if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * 15 + 50;
                                        // When AG_bRibbonForzature is false the width is replaced
                                        // by the count-based version below.
                                        if (!AG_bRibbonForzature)
                                        {
                                            // nPulsantiForzature 10 with no image: 53 × 10 + 50 =
                                            // 580.
                                            w = 53 * ribbFrz.nPulsantiForzature + 50;
                                            // nPulsantiForzature 10 with a 16-pixel image: 21 × 10
                                            // + 50 = 260.
                                            if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * ribbFrz.nPulsantiForzature + 50;
                                        }
                                        // The last button added to gcForcing3 sets its width;
                                        // buttons with different icon widths leave the container
                                        // sized for the final one.
                                        gcForcing3.DefaultSize = new Size(w, 0);
                                        // Appended after the resize, keeping the order of names in
                                        // sForcing.
                                        gcForcing3.SubItems.Add(btnForcing);
                                    }
                                    // Handlers for page index 3, attached only when CercaForzatura
                                    // returned true for that index.
                                    EventiForzature(_Forzature.panel.Controls[i].Name, 3, ref btnForcing);
                                }
                                // Made visible for every matched control, with or without a page-3
                                // button.
                                rbForcing3.Visible = true;
                                // Page index 4 repeats the sequence with CercaForzatura index 4
                                // and the layout entry whose nPagina is 2.
                                if (CercaForzatura(_Forzature.panel.Controls[i].Name, 4, ref btnForcing))
                                {
                                    // Each page's button is configured independently here; nothing
                                    // carries over from page 3 except through the button object
                                    // CercaForzatura returns.
                                    btnForcing.CanCustomize = false;
                                    // None of these style settings depends on the AG_aForzature
                                    // entry; only the image does.
                                    btnForcing.FontBold = true;
                                    // The page-4 caption is the same control Text as on pages 1 to
                                    // 3.
                                    btnForcing.Text = _Forzature.panel.Controls[i].Text;
                                    btnForcing.Tooltip = _Forzature.panel.Controls[i].Text;
                                    // Same Tag object as the other pages' buttons for this
                                    // control.
                                    btnForcing.Tag = _Forzature.panel.Controls[i].Tag;
                                    btnForcing.HotFontBold = true;
                                    // HotForeColor is a fixed Color.Red on every page; it comes
                                    // neither from AG_aForzature nor from the layout entries.
                                    btnForcing.HotForeColor = Color.Red;
                                    // icona
                                    Image myImg = null;
                                    // The sBmp guard once more; its outcome is already fixed by
                                    // the entry found before page 1.
                                    if (unForc.sBmp != "")
                                    {
                                        // Fourth copy of the key switch; any key added to one copy
                                        // must be added here too.
                                        switch (unForc.sNomeTasto)
                                        {
                                            // Fallback group begins; _10___LAMA_OFF for this key.
                                            case "btnTastiFunP1R2F3":
                                                if (aImmagini == null) break;
                                                // The same file array listed at the start is scanned
                                                // for the fourth time for this control.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // The upper-cased file name must start with sBmp
                                                    // exactly; an sBmp with lower-case letters never
                                                    // matches.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each match loads a new image from the icon folder;
                                                        // earlier loads for this control are discarded.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Built-in image only after a completed scan with no
                                                // usable file.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._10___LAMA_OFF;
                                                break;
                                            case "btnTastiFunP1R1F6":
                                                if (aImmagini == null) break;
                                                // This is the fourth walk of the listing for this
                                                // control when pages 1 to 4 all have buttons.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._5___LAMA_MAX;
                                                break;
                                            case "btnTastiFunP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were SOL, both SOLCHI.PNG and SOLE.PNG
                                                    // would pass, and the one listed later would win for
                                                    // page 4.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._6___SOLCHI;
                                                break;
                                            case "btnTastiFunP1R1F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With sIcone icons\ and incisore_off.png, the path
                                                        // is icons\incisore_off.png.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._8___INCISORE_OFF;
                                                break;
                                            case "btnTastiFunP1R2F5":
                                                if (aImmagini == null) break;
                                                // A picture kept here sets the page-4 width if the
                                                // nPagina 2 entry has a non-zero nTipo.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With a 40-pixel picture kept here and the fixed
                                                        // count, the width is (40 + 5) × 15 + 50 = 725.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._12___CSTT;
                                                break;
                                            case "btnTastiFunP1R2F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were POST_FORMING, a file named
                                                    // POST_FORMING_OLD.png would match too and, if
                                                    // listed later, would replace POST_FORMING.png.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._9___POST_FORMING;
                                                break;
                                            case "btnTastiFunP1R1F5":
                                                if (aImmagini == null) break;
                                                // An empty listing leads straight to
                                                // _4___BORDI_SPORGENTI.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._4___BORDI_SPORGENTI;
                                                break;
                                            case "btnTastiFunP1R2F4":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R2F4 on page 4, the scan visits
                                                // every file in array order.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._11___PINZE_APERTE_CHIUSE;
                                                break;
                                            case "btnTastiFunP1R1F8":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If this last matching load returns null,
                                                        // _7___ALLINEATORE_ON_OFF takes over.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._7___ALLINEATORE_ON_OFF;
                                                break;
                                            case "btnTastiFunP1R4F7":
                                                if (aImmagini == null) break;
                                                // Same listing and same sBmp as on the other pages,
                                                // so the outcome matches theirs for an unchanged
                                                // folder.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _30___PRESSORE remains the fallback for
                                                // btnTastiFunP1R4F7 on page 4.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._30___PRESSORE;
                                                break;
                                            case "btnTastiFunP1R4F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were BANDELLE, BANDELLE.PNG passes at 0
                                                    // and LE_BANDELLE.PNG fails at 3.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _29___BANDELLE for btnTastiFunP1R4F6 on this page.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._29___BANDELLE;
                                                break;
                                            case "btnTastiFunP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each matching file is loaded again for page 4; the
                                                        // page-3 image is out of scope here.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._13___LASER_RECUPERO_TEMPO;
                                                break;
                                            case "btnTastiFunP1R3F4":
                                                if (aImmagini == null) break;
                                                // The scan runs before the _15___CARICO_FRONTALE
                                                // fallback, as on every page.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._15___CARICO_FRONTALE;
                                                break;
                                            case "btnTastiFunP1R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were STEP_BY_STEP, STEP_BY_STEP.PNG passes
                                                    // and STEP.PNG fails, because it is shorter than
                                                    // sBmp.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources.STEP_BY_STEP;
                                                break;
                                            // No fallback from this case to the end of the first
                                            // group.
                                            case "btnTastiFunP1R2F8":
                                                if (aImmagini == null) break;
                                                // Folder-only on page 4; no line after the loop can
                                                // supply an image.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R2F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null return here is kept, since the section ends
                                                        // right after the loop.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R3F2, R3F2.PNG passes and NEWR3F2.PNG
                                                    // fails at index 3.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F3":
                                                if (aImmagini == null) break;
                                                // For btnTastiFunP1R3F3 this scan is the whole icon
                                                // logic on page 4.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // sBmp is not upper-cased, so mixed-case values
                                                    // never match the upper-cased names.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last P1R4 label in this switch; folder-only.
                                            case "btnTastiFunP1R4F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // btnTastiFunP2R1F2 on page 4: folder-only.
                                            case "btnTastiFunP2R1F2":
                                                if (aImmagini == null) break;
                                                // The P2 in the key plays no part here; the same
                                                // listing and rule apply.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were P2R1, files for F2 to F5 would all
                                                    // pass, and this key would take whichever is listed
                                                    // last.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The stored name is appended to sIcone for the
                                                        // load.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last section before the New region on page 4.
                                            case "btnTastiFunP2R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #region Forzature New
                                            // New region of the page-4 switch;
                                            // btnTastiFunNewP1R3F4 alone has a fallback.
                                            case "btnTastiFunNewP1R3F4":
                                                if (aImmagini == null) break;
                                                // A match here takes precedence over
                                                // _14___PIANI_A_VELO, as on the other pages.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _14___PIANI_A_VELO when no folder file matched.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._14___PIANI_A_VELO;
                                                break;
                                            // Folder-only New key.
                                            case "btnTastiFunNewP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null here leaves the page-4 button text-only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R2F6, R2F6.PNG passes and NEWR2F6.PNG
                                                    // fails at index 3.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Folder-only; no resource follows this scan.
                                            case "btnTastiFunNewP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last New R3 label on page 4.
                                            case "btnTastiFunNewP1R3F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R5F7":
                                                if (aImmagini == null) break;
                                                // Same scan as the other New keys; the result
                                                // depends only on sBmp and the listing.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The btnTastiFunNewP1R6 cases start here, all
                                            // folder-only.
                                            case "btnTastiFunNewP1R6F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R6F1, both R6F1.PNG and R6F12.PNG
                                                    // would pass.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Selected only by the exact string
                                            // btnTastiFunNewP1R6F4.
                                            case "btnTastiFunNewP1R6F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // This is the candidate for btnTastiFunNewP1R6F6 on
                                                        // page 4 and is replaced by any later match.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Start of the R7 labels on page 4.
                                            case "btnTastiFunNewP1R7F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R7F3, R7F3.PNG passes, and R7F33.PNG
                                                    // passes too.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last label of the page-4 switch.
                                            case "btnTastiFunNewP1R7F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #endregion
                                        }
                                    }

                                    // Null or not, the image is written so the button reflects
                                    // this page's lookup.
                                    btnForcing.Image = myImg;

                                    // Page index 4 uses the entry whose nPagina is 2.
                                    BeamMainForm.stRibbonForzatura ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    // The first entry with nPagina 2 decides page 4's layout. The
                                    // search runs again for every matched control.
                                    for (int k = 0; k < AG_aRibbonForzature.Count; k++)
                                    {
                                        // Cast from object; an element of the wrong type throws,
                                        // and the outer catch ends the pass.
                                        ribbFrz = (BeamMainForm.stRibbonForzatura)AG_aRibbonForzature[k];
                                        // Break on nPagina 2; otherwise a freshly constructed
                                        // value applies.
                                        if (ribbFrz.nPagina == 2) break;
                                        // The reset after a miss means an unrelated final entry
                                        // cannot supply nTipo or the count for page 4.
                                        ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    }
                                    // The nPagina 2 entry's nTipo chooses between rbForcing4 and
                                    // gcForcing4.
                                    if (ribbFrz.nTipo == 0)
                                    {
                                        // Direct placement on rbForcing4; gcForcing4 keeps its
                                        // current size.
                                        rbForcing4.Items.Add(btnForcing);
                                    }
                                    else
                                    {
                                        // 845 again for an imageless button with the fixed count
                                        // of 15.
                                        int w = 845;
                                        // With a 64-pixel image: (64 + 5) × 15 + 50 = 1085.
                                        if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * 15 + 50;
                                        // With AG_bRibbonForzature false the count from the
                                        // nPagina 2 entry replaces 15.
                                        if (!AG_bRibbonForzature)
                                        {
                                            // nPulsantiForzature 4 with no image: 53 × 4 + 50 =
                                            // 262.
                                            w = 53 * ribbFrz.nPulsantiForzature + 50;
                                            // nPulsantiForzature 4 with a 64-pixel image: 69 × 4 +
                                            // 50 = 326.
                                            if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * ribbFrz.nPulsantiForzature + 50;
                                        }
                                        // gcForcing4 is resized for each button added; the last
                                        // one decides its width.
                                        gcForcing4.DefaultSize = new Size(w, 0);
                                        // Appended after the resize in sForcing order.
                                        gcForcing4.SubItems.Add(btnForcing);
                                    }
                                    // Handlers for page index 4 with the same control name.
                                    EventiForzature(_Forzature.panel.Controls[i].Name, 4, ref btnForcing);
                                }
                                // Visible for every matched control whatever CercaForzatura
                                // returned for index 4.
                                rbForcing4.Visible = true;
                                // Page index 5 repeats the sequence with CercaForzatura index 5
                                // and the layout entry whose nPagina is 1.
                                if (CercaForzatura(_Forzature.panel.Controls[i].Name, 5, ref btnForcing))
                                {
                                    // Settings reapplied for the page-5 button, matching every
                                    // other page.
                                    btnForcing.CanCustomize = false;
                                    btnForcing.FontBold = true;
                                    // A control listed twice in sForcing yields two page-5 buttons
                                    // with identical captions.
                                    btnForcing.Text = _Forzature.panel.Controls[i].Text;
                                    btnForcing.Tooltip = _Forzature.panel.Controls[i].Text;
                                    // The same Tag object once more.
                                    btnForcing.Tag = _Forzature.panel.Controls[i].Tag;
                                    btnForcing.HotFontBold = true;
                                    btnForcing.HotForeColor = Color.Red;
                                    // icona
                                    Image myImg = null;
                                    // Same sBmp guard; an empty sBmp leaves all six pages without
                                    // images for this control.
                                    if (unForc.sBmp != "")
                                    {
                                        // Fifth copy of the key switch, identical to the others.
                                        switch (unForc.sNomeTasto)
                                        {
                                            // Fallback group; _10___LAMA_OFF for this key.
                                            case "btnTastiFunP1R2F3":
                                                if (aImmagini == null) break;
                                                // Scan of the shared file array for page 5; matching
                                                // files are loaded again.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // Prefix test on the upper-cased file name, exactly
                                                    // as on the earlier pages.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each matching file overwrites the previous one;
                                                        // the last match in listing order is kept.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Reached only after the scan; a missing folder
                                                // gives an empty scan and still reaches it.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._10___LAMA_OFF;
                                                break;
                                            case "btnTastiFunP1R1F6":
                                                if (aImmagini == null) break;
                                                // This is the fifth walk of the listing when pages 1
                                                // to 5 all have buttons. With thirty files, that
                                                // makes 150 prefix tests for this control so far.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._5___LAMA_MAX;
                                                break;
                                            case "btnTastiFunP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were SOLCHI, solchi.png passes once
                                                    // upper-cased, while a name with SOLCHI further in
                                                    // does not.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._6___SOLCHI;
                                                break;
                                            case "btnTastiFunP1R1F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If this final load returns null, the decision
                                                        // passes to _8___INCISORE_OFF.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._8___INCISORE_OFF;
                                                break;
                                            // Its picture width feeds gcForcing5 when the nPagina
                                            // 1 entry has a non-zero nTipo.
                                            case "btnTastiFunP1R2F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With a 36-pixel picture kept here and count 15,
                                                        // gcForcing5 gets (36 + 5) × 15 + 50 = 665 if this
                                                        // is the last button added there.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._12___CSTT;
                                                break;
                                            case "btnTastiFunP1R2F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were POST, both POST.PNG and
                                                    // POSTFORMING.PNG would pass, and the one listed
                                                    // later stays.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._9___POST_FORMING;
                                                break;
                                            case "btnTastiFunP1R1F5":
                                                if (aImmagini == null) break;
                                                // If the folder was missing, this loop does nothing
                                                // and the resource line decides.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._4___BORDI_SPORGENTI;
                                                break;
                                            case "btnTastiFunP1R2F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were PINZE_APERTE, PINZE.PNG is too short
                                                    // and fails.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._11___PINZE_APERTE_CHIUSE;
                                                break;
                                            case "btnTastiFunP1R1F8":
                                                if (aImmagini == null) break;
                                                // The scan for btnTastiFunP1R1F8 on page 5 behaves
                                                // the same as on the other pages.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _7___ALLINEATORE_ON_OFF for btnTastiFunP1R1F8 on
                                                // page 5.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._7___ALLINEATORE_ON_OFF;
                                                break;
                                            case "btnTastiFunP1R4F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were PRESS, PRESSORE.PNG passes at 0 and
                                                    // COMPRESS.PNG fails at 3.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._30___PRESSORE;
                                                break;
                                            case "btnTastiFunP1R4F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Each match replaces the candidate for
                                                        // btnTastiFunP1R4F6.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._29___BANDELLE;
                                                break;
                                            case "btnTastiFunP1R2F6":
                                                if (aImmagini == null) break;
                                                // With no file matching, _13___LASER_RECUPERO_TEMPO
                                                // follows this loop.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _13___LASER_RECUPERO_TEMPO for btnTastiFunP1R2F6.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._13___LASER_RECUPERO_TEMPO;
                                                break;
                                            case "btnTastiFunP1R3F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // If the last matching load returns null,
                                                        // _15___CARICO_FRONTALE is used.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._15___CARICO_FRONTALE;
                                                break;
                                            case "btnTastiFunP1R1F3":
                                                if (aImmagini == null) break;
                                                // The scan runs before STEP_BY_STEP is considered.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // STEP_BY_STEP for btnTastiFunP1R1F3 on this page.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources.STEP_BY_STEP;
                                                break;
                                            // No fallbacks from here to the end of the first
                                            // group.
                                            case "btnTastiFunP1R2F8":
                                                if (aImmagini == null) break;
                                                // Folder-only on page 5.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R2F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // If sBmp were R2F9, R2F9_ON.PNG passes at index 0.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // The stored name is appended to sIcone for the
                                                        // load.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // A null here leaves the page-5 button text-only.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // btnTastiFunP2R1F2 on page 5: folder-only.
                                            case "btnTastiFunP2R1F2":
                                                if (aImmagini == null) break;
                                                // The P2R1 keys scan the listing on page 5 exactly
                                                // as the P1 keys do.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #region Forzature New
                                            // New region of the page-5 switch.
                                            case "btnTastiFunNewP1R3F4":
                                                if (aImmagini == null) break;
                                                // A file match here takes precedence over the
                                                // resource.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _14___PIANI_A_VELO, the region's only fallback.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._14___PIANI_A_VELO;
                                                break;
                                            case "btnTastiFunNewP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R5F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // The btnTastiFunNewP1R7 cases start here, all
                                            // folder-only.
                                            case "btnTastiFunNewP1R7F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #endregion
                                        }
                                    }

                                    // Written even when null.
                                    btnForcing.Image = myImg;

                                    // Page index 5 uses the entry whose nPagina is 1.
                                    BeamMainForm.stRibbonForzatura ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    // The loop runs for every matched control and returns the same
                                    // nPagina 1 entry each time, unless AG_aRibbonForzature
                                    // changes during the pass.
                                    for (int k = 0; k < AG_aRibbonForzature.Count; k++)
                                    {
                                        // Cast from object; an element of the wrong type throws,
                                        // and the outer catch ends the pass.
                                        ribbFrz = (BeamMainForm.stRibbonForzatura)AG_aRibbonForzature[k];
                                        // Break on nPagina 1; with none, a fresh value applies.
                                        if (ribbFrz.nPagina == 1) break;
                                        // The reset after a miss means only the nPagina 1 entry
                                        // can remain.
                                        ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    }
                                    // The nPagina 1 entry's nTipo picks rbForcing5 or gcForcing5.
                                    if (ribbFrz.nTipo == 0)
                                    {
                                        // Direct placement on rbForcing5.
                                        rbForcing5.Items.Add(btnForcing);
                                    }
                                    else
                                    {
                                        // Default 845 for an imageless button, count 15.
                                        int w = 845;
                                        // With a 20-pixel image: (20 + 5) × 15 + 50 = 425.
                                        if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * 15 + 50;
                                        // Count-based width when AG_bRibbonForzature is false.
                                        if (!AG_bRibbonForzature)
                                        {
                                            // nPulsantiForzature 12 with no image: 53 × 12 + 50 =
                                            // 686.
                                            w = 53 * ribbFrz.nPulsantiForzature + 50;
                                            // nPulsantiForzature 12 with a 20-pixel image: 25 × 12
                                            // + 50 = 350.
                                            if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * ribbFrz.nPulsantiForzature + 50;
                                        }
                                        // gcForcing5 keeps the width computed for its last button.
                                        gcForcing5.DefaultSize = new Size(w, 0);
                                        // Appended in sForcing order.
                                        gcForcing5.SubItems.Add(btnForcing);
                                    }
                                    // Handlers for page index 5.
                                    EventiForzature(_Forzature.panel.Controls[i].Name, 5, ref btnForcing);
                                }
                                // Visible for every matched control regardless of the page-5
                                // lookup.
                                rbForcing5.Visible = true;
                                // Page index 6, the last block: CercaForzatura index 6, the shared
                                // icon logic, and the layout entry whose nPagina is 6.
                                if (CercaForzatura(_Forzature.panel.Controls[i].Name, 6, ref btnForcing))
                                {
                                    // Same button settings as the five blocks above.
                                    btnForcing.CanCustomize = false;
                                    btnForcing.FontBold = true;
                                    // This is the last page block to read the control's Text.
                                    btnForcing.Text = _Forzature.panel.Controls[i].Text;
                                    btnForcing.Tooltip = _Forzature.panel.Controls[i].Text;
                                    // Same Tag object as the other pages.
                                    btnForcing.Tag = _Forzature.panel.Controls[i].Tag;
                                    btnForcing.HotFontBold = true;
                                    btnForcing.HotForeColor = Color.Red;
                                    // icona
                                    Image myImg = null;
                                    // The sBmp guard for the sixth time, with the same outcome as
                                    // before.
                                    if (unForc.sBmp != "")
                                    {
                                        // Sixth copy of the key switch.
                                        switch (unForc.sNomeTasto)
                                        {
                                            // Fallback group; _10___LAMA_OFF for this key.
                                            case "btnTastiFunP1R2F3":
                                                if (aImmagini == null) break;
                                                // The file array is scanned again for page 6.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    // Prefix test on the upper-cased name.
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // Last match wins.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Built-in image when the scan found nothing.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._10___LAMA_OFF;
                                                break;
                                            case "btnTastiFunP1R1F6":
                                                if (aImmagini == null) break;
                                                // This is the sixth walk of the listing when every
                                                // page has a button. With thirty files, that makes
                                                // 180 prefix tests for this one control.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._5___LAMA_MAX;
                                                break;
                                            case "btnTastiFunP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._6___SOLCHI;
                                                break;
                                            case "btnTastiFunP1R1F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._8___INCISORE_OFF;
                                                break;
                                            case "btnTastiFunP1R2F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        // With a 24-pixel picture kept here and count 15,
                                                        // gcForcing6 would get (24 + 5) × 15 + 50 = 485 if
                                                        // this is the last button added there.
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._12___CSTT;
                                                break;
                                            case "btnTastiFunP1R2F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._9___POST_FORMING;
                                                break;
                                            case "btnTastiFunP1R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._4___BORDI_SPORGENTI;
                                                break;
                                            case "btnTastiFunP1R2F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._11___PINZE_APERTE_CHIUSE;
                                                break;
                                            case "btnTastiFunP1R1F8":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._7___ALLINEATORE_ON_OFF;
                                                break;
                                            case "btnTastiFunP1R4F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _30___PRESSORE for btnTastiFunP1R4F7 on page 6.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._30___PRESSORE;
                                                break;
                                            case "btnTastiFunP1R4F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _29___BANDELLE for btnTastiFunP1R4F6.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._29___BANDELLE;
                                                break;
                                            case "btnTastiFunP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._13___LASER_RECUPERO_TEMPO;
                                                break;
                                            case "btnTastiFunP1R3F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _15___CARICO_FRONTALE for btnTastiFunP1R3F4.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._15___CARICO_FRONTALE;
                                                break;
                                            case "btnTastiFunP1R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources.STEP_BY_STEP;
                                                break;
                                            // No fallbacks from here to the end of the first
                                            // group.
                                            case "btnTastiFunP1R2F8":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R2F9":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP1R4F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // btnTastiFunP2R1F2 on page 6: folder-only.
                                            case "btnTastiFunP2R1F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunP2R1F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            #region Forzature New
                                            // New region of the page-6 switch.
                                            case "btnTastiFunNewP1R3F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // _14___PIANI_A_VELO when no file matched.
                                                if (unForc.sBmp != "" && myImg == null) myImg = Properties.Resources._14___PIANI_A_VELO;
                                                break;
                                            case "btnTastiFunNewP1R1F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R2F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R3F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R5F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R6F7":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F1":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F2":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F3":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F4":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F5":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            case "btnTastiFunNewP1R7F6":
                                                if (aImmagini == null) break;
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                break;
                                            // Last case of the last switch; folder-only.
                                            case "btnTastiFunNewP1R7F7":
                                                if (aImmagini == null) break;
                                                // This is the last scan in the method; the listing
                                                // is not read again after it.
                                                foreach (FileInfo fi in aImmagini)
                                                {
                                                    if (fi.Name.ToUpperInvariant().IndexOf(unForc.sBmp) == 0)
                                                    {
                                                        myImg = MainPreview.LoadBMP(sIcone + fi.Name);
                                                    }
                                                }
                                                // Final break of the last switch. After it, only the
                                                // Image assignment, the layout, the handlers and the
                                                // rbForcing6 visibility remain for this control.
                                                break;
                                            #endregion
                                        }
                                    }

                                    // Written even when null, as on every page.
                                    btnForcing.Image = myImg;

                                    // Page index 6 uses the entry whose nPagina is 6, the only
                                    // page besides page 3 where the two numbers agree.
                                    BeamMainForm.stRibbonForzatura ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    // Searched again for every matched control; the first entry
                                    // with nPagina 6 decides page 6's layout.
                                    for (int k = 0; k < AG_aRibbonForzature.Count; k++)
                                    {
                                        // Cast from object; an element of the wrong type throws,
                                        // and the outer catch ends the pass.
                                        ribbFrz = (BeamMainForm.stRibbonForzatura)AG_aRibbonForzature[k];
                                        // Break on nPagina 6; otherwise a fresh value applies.
                                        if (ribbFrz.nPagina == 6) break;
                                        // The reset after a miss means an unrelated final entry
                                        // cannot decide page 6's layout.
                                        ribbFrz = new BeamMainForm.stRibbonForzatura();
                                    }
                                    // The nPagina 6 entry's nTipo picks rbForcing6 or gcForcing6.
                                    if (ribbFrz.nTipo == 0)
                                    {
                                        // Direct placement on rbForcing6.
                                        rbForcing6.Items.Add(btnForcing);
                                    }
                                    else
                                    {
                                        // Default 845 for an imageless button.
                                        int w = 845;
                                        // With a 40-pixel image: (40 + 5) × 15 + 50 = 725.
                                        if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * 15 + 50;
                                        // Count-based width when AG_bRibbonForzature is false.
                                        if (!AG_bRibbonForzature)
                                        {
                                            // nPulsantiForzature 3 with no image: 53 × 3 + 50 =
                                            // 209.
                                            w = 53 * ribbFrz.nPulsantiForzature + 50;
                                            // nPulsantiForzature 3 with a 40-pixel image: 45 × 3 +
                                            // 50 = 185.
                                            if (btnForcing.Image != null) w = (btnForcing.Image.Width + 4 + 1) * ribbFrz.nPulsantiForzature + 50;
                                        }
                                        // gcForcing6 keeps the width of its last button.
                                        gcForcing6.DefaultSize = new Size(w, 0);
                                        // Appended in sForcing order.
                                        gcForcing6.SubItems.Add(btnForcing);
                                    }
                                    // Handlers for page index 6, the last call made for this
                                    // control.
                                    EventiForzature(_Forzature.panel.Controls[i].Name, 6, ref btnForcing);
                                }
                                // Reached for every matched control, so after the first match all
                                // six bars are visible.
                                rbForcing6.Visible = true;
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Logs the exception message followed by its stack trace through
                // Funzioni.ScriveDebug under the form name, passing AG_sLingua. The method then
                // returns normally, so the caller is not told that some buttons may be missing.
                Funzioni.ScriveDebug("BeamMainForm", 1, 0, "AggiungePulsantiRibbon-" + Err.Message.ToString() + Err.StackTrace.ToString(), "", "", 0, AG_sLingua, false);
            }
        }
        #endregion
    }
}
