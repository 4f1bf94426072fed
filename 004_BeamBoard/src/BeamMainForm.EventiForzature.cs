/*
 * Maps a key name and a page number from 1 to 6 onto one of the form's virtual function-key
 * buttons. The button goes back to the caller through a ref parameter, and the page-specific click
 * handler is added to that button's Click event. The page number picks one of six switch blocks,
 * and inside that block the string picks a case by exact match. The button field and its handler
 * are always the key name plus the suffix _Pagina and the page number. A match returns true, no
 * match returns false and leaves the ref argument untouched, and any exception is shown in a modal
 * box and also yields false.
 */
using System;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using RalneVo;

using Tao.OpenGl;
using System.Xml.Serialization;

namespace BeamBoard
{
    // --------------------------------------------------------------------------------------

    public partial class BeamMainForm : Office2007RibbonForm
    {

// --------------------------------------------------------------------------------------
// -----  Eventi Forzature Virtuali (Click)                                          -----
// --------------------------------------------------------------------------------------
//
//  Da qui in poi abbiamo gli "EventiForzature"  per intercettare
//  i click delle pagine dei tasti funzione 
//  virtuali video...... in questo modo possiamo fare forzature software quando
//  premiamo un tasto funzione virtuale a video del PC-CN.....
//

        // --------------------------------------------------------------
        // Eventi               -         Forzatura tasti funzione       
        // --------------------------------------------------------------
        //
        private bool EventiForzature(string sForcing, int nPagina, ref ButtonItem btnForcing)
        {
            // The try wraps every branch, so an exception raised while reading any button field or
            // adding its handler reaches the single catch at the bottom. That catch shows the
            // message, and control then falls through to the final return false. No case has its
            // own error handling, so a failure in any of the 294 cases looks the same to the
            // caller: false comes back, and a message box has already been shown with this form as
            // its owner.
            try
            {

            // nPagina chooses the page block through an if / else-if chain tested in order from 1
            // to 6, so exactly one block runs at most. The value is not range-checked beforehand.
            // With 0, -1 or 7 no branch matches, control skips all six switches and reaches the
            // trailing return false without touching btnForcing or any event. For example, nPagina
            // = 7 with the valid name "btnTastiFunP1R1F3" still returns false.
            if (nPagina == 1)
            {
                // The switch compares sForcing with each label using ordinal, case-sensitive
                // string equality. A string switch given null takes no case and does not throw, so
                // null, the empty string or any unlisted name leaves this block without a match.
                // There is no default label, so an unmatched name drops out of the switch and out
                // of the if chain and reaches the final return false. Every page block accepts the
                // same 49 names.
                switch (sForcing)
                {
                    // Worked trace: sForcing = "btnTastiFunP1R1F3", nPagina = 1. The first branch
                    // is taken and the switch lands here. btnForcing becomes
                    // btnTastiFunP1R1F3_Pagina1, btnTastiFunP1R1F3_Pagina1_Click is added to that
                    // button's Click, and true is returned. The name never carries the page
                    // suffix, so passing "btnTastiFunP1R1F3_Pagina1" matches no label and returns
                    // false.
                    case "btnTastiFunP1R1F3":
                        // btnForcing is written before the subscription on the next line. If this
                        // field were null, the assignment would still succeed and the += would
                        // then throw a NullReferenceException. The catch would show that exception
                        // and the method would return false, but the caller's variable would
                        // already hold the null field value. Callers that check the return value
                        // before using btnForcing are not affected by this order.
                        btnForcing = this.btnTastiFunP1R1F3_Pagina1;
                        // += adds one more delegate to the button's invocation list every time
                        // this line runs; this method neither checks for nor removes an earlier
                        // subscription. Worked count: three calls with the same name and page
                        // leave three copies of btnTastiFunP1R1F3_Pagina1_Click on the list. One
                        // later Click then runs the handler three times, in subscription order.
                        this.btnTastiFunP1R1F3_Pagina1.Click += new System.EventHandler(btnTastiFunP1R1F3_Pagina1_Click);
                        // Returning inside the case meets C#'s rule that a case section may not
                        // fall through, and it ends the whole method, so no later case, page block
                        // or final return false runs on a match. The method only attaches the
                        // handler and does not raise Click itself. The handler runs when the
                        // button's Click event fires afterwards.
                        return true;
                    // "btnTastiFunP1R1F4" is not a label, so after F3 the next accepted name in
                    // this group is F5, and a call with F4 returns false on any page. This
                    // delegate is built from this.btnTastiFunP1R1F5_Pagina1_Click, while the case
                    // above names its handler without this. Both forms bind the same instance
                    // method on the current form.
                    case "btnTastiFunP1R1F5":
                        btnForcing = this.btnTastiFunP1R1F5_Pagina1;
                        this.btnTastiFunP1R1F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R1F6":
                        btnForcing = this.btnTastiFunP1R1F6_Pagina1;
                        this.btnTastiFunP1R1F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Pagina1_Click);
                        return true;
                    // "btnTastiFunP1R1F7" and "btnTastiFunNewP1R1F7" are both labels in this
                    // block. They return btnTastiFunP1R1F7_Pagina1 and
                    // btnTastiFunNewP1R1F7_Pagina1, two separate buttons, each of which receives
                    // only its own handler.
                    case "btnTastiFunP1R1F7":
                        btnForcing = this.btnTastiFunP1R1F7_Pagina1;
                        this.btnTastiFunP1R1F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Pagina1_Click);
                        return true;
                    // Every handler is wrapped in System.EventHandler, so each _Click method must
                    // have the (object, EventArgs) signature. A handler with any other signature
                    // would not compile on these lines.
                    case "btnTastiFunP1R1F8":
                        btnForcing = this.btnTastiFunP1R1F8_Pagina1;
                        this.btnTastiFunP1R1F8_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Pagina1_Click);
                        return true;
                    // The F9 case closes the btnTastiFunP1R1 group: F3 and F5 to F9, six names for
                    // this prefix on each page.
                    case "btnTastiFunP1R1F9":
                        btnForcing = this.btnTastiFunP1R1F9_Pagina1;
                        this.btnTastiFunP1R1F9_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Pagina1_Click);
                        return true;
                    // The btnTastiFunP1R2 labels run F2 to F6, then F8 and F9. "btnTastiFunP1R2F7"
                    // therefore matches nothing here and returns false, while
                    // "btnTastiFunNewP1R2F7" is a separate label further down and returns that
                    // button. The accepted names are exactly the written labels and are not
                    // derived from a pattern.
                    case "btnTastiFunP1R2F2":
                        btnForcing = this.btnTastiFunP1R2F2_Pagina1;
                        this.btnTastiFunP1R2F2_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R2F3":
                        btnForcing = this.btnTastiFunP1R2F3_Pagina1;
                        this.btnTastiFunP1R2F3_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R2F4":
                        btnForcing = this.btnTastiFunP1R2F4_Pagina1;
                        this.btnTastiFunP1R2F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R2F5":
                        btnForcing = this.btnTastiFunP1R2F5_Pagina1;
                        this.btnTastiFunP1R2F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Pagina1_Click);
                        return true;
                    // Each field is assigned to the ButtonItem ref parameter, so every field named
                    // in these cases must be a ButtonItem or a type derived from it. Otherwise the
                    // assignment would not compile, which means every forced key is a DotNetBar
                    // button item.
                    case "btnTastiFunP1R2F6":
                        btnForcing = this.btnTastiFunP1R2F6_Pagina1;
                        this.btnTastiFunP1R2F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Pagina1_Click);
                        return true;
                    // To undo a subscription made here, -= with an EventHandler over the same
                    // method removes one copy, because delegates compare equal by target and
                    // method. After repeated calls, one -= is needed for each earlier += before
                    // the list no longer holds that handler.
                    case "btnTastiFunP1R2F8":
                        btnForcing = this.btnTastiFunP1R2F8_Pagina1;
                        this.btnTastiFunP1R2F8_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Pagina1_Click);
                        return true;
                    // This case completes the btnTastiFunP1R2 group at 7 names. Each page block
                    // holds 6 P1R1, 7 P1R2, 4 P1R3, 22 New, 6 P1R4 and 4 P2R1 labels, 49 in all,
                    // so the six blocks together hold 294.
                    case "btnTastiFunP1R2F9":
                        btnForcing = this.btnTastiFunP1R2F9_Pagina1;
                        this.btnTastiFunP1R2F9_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Pagina1_Click);
                        return true;
                    // The btnTastiFunP1R3 labels are F2 to F5. btnTastiFunP1R3F4 and
                    // btnTastiFunP1R3F5 also have New counterparts below. To the switch the two
                    // spellings are unrelated strings, and on every page they resolve to two
                    // distinct button fields with two distinct handlers.
                    case "btnTastiFunP1R3F2":
                        btnForcing = this.btnTastiFunP1R3F2_Pagina1;
                        this.btnTastiFunP1R3F2_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R3F3":
                        btnForcing = this.btnTastiFunP1R3F3_Pagina1;
                        this.btnTastiFunP1R3F3_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R3F4":
                        btnForcing = this.btnTastiFunP1R3F4_Pagina1;
                        this.btnTastiFunP1R3F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Pagina1_Click);
                        return true;
                    // "btnTastiFunP1R3F6" is not a label, while "btnTastiFunNewP1R3F6" is. The
                    // first returns false on every page, and the second returns that page's
                    // NewP1R3F6 button.
                    case "btnTastiFunP1R3F5":
                        btnForcing = this.btnTastiFunP1R3F5_Pagina1;
                        this.btnTastiFunP1R3F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Pagina1_Click);
                        return true;

                    // The labels containing New form a second set of names, with New kept inside
                    // the field and handler names. For example, "btnTastiFunNewP1R3F4" on page 1
                    // gives btnTastiFunNewP1R3F4_Pagina1 and btnTastiFunNewP1R3F4_Pagina1_Click.
                    // The compiler rejects a duplicate label within one switch, and because this
                    // label differs from "btnTastiFunP1R3F4" by the New, both can exist in the
                    // same block.
                    case "btnTastiFunNewP1R3F4":
                        btnForcing = this.btnTastiFunNewP1R3F4_Pagina1;
                        this.btnTastiFunNewP1R3F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Pagina1_Click);
                        return true;
                    // NewP1R1F7 comes after NewP1R3F4 even though its name sorts earlier. The
                    // position of a label has no effect on which case is taken, because only the
                    // exact string decides, so a new label can go anywhere in the block.
                    case "btnTastiFunNewP1R1F7":
                        btnForcing = this.btnTastiFunNewP1R1F7_Pagina1;
                        this.btnTastiFunNewP1R1F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Pagina1_Click);
                        return true;
                    // NewP1R2F6 and NewP1R2F7 are the only New names with R2. Each has its own
                    // button field on each page, and the switch keeps them apart from
                    // btnTastiFunP1R2F6 because the strings differ by the New inside them.
                    case "btnTastiFunNewP1R2F6":
                        btnForcing = this.btnTastiFunNewP1R2F6_Pagina1;
                        this.btnTastiFunNewP1R2F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R2F7":
                        btnForcing = this.btnTastiFunNewP1R2F7_Pagina1;
                        this.btnTastiFunNewP1R2F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Pagina1_Click);
                        return true;
                    // With NewP1R3F4 at the top of the group, NewP1R3F5 to NewP1R3F7 make four New
                    // names with R3, covering F4 to F7.
                    case "btnTastiFunNewP1R3F5":
                        btnForcing = this.btnTastiFunNewP1R3F5_Pagina1;
                        this.btnTastiFunNewP1R3F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R3F6":
                        btnForcing = this.btnTastiFunNewP1R3F6_Pagina1;
                        this.btnTastiFunNewP1R3F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R3F7":
                        btnForcing = this.btnTastiFunNewP1R3F7_Pagina1;
                        this.btnTastiFunNewP1R3F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Pagina1_Click);
                        return true;
                    // NewP1R5F7 is the only label with R5. "btnTastiFunNewP1R5F1" and
                    // "btnTastiFunP1R5F7" match nothing and return false.
                    case "btnTastiFunNewP1R5F7":
                        btnForcing = this.btnTastiFunNewP1R5F7_Pagina1;
                        this.btnTastiFunNewP1R5F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Pagina1_Click);
                        return true;
                    // The NewP1R6 labels cover F1 to F7 with no gaps, and so do the NewP1R7 labels
                    // after them. For these two prefixes any suffix from F1 to F7 is accepted, and
                    // F8 or higher is not.
                    case "btnTastiFunNewP1R6F1":
                        btnForcing = this.btnTastiFunNewP1R6F1_Pagina1;
                        this.btnTastiFunNewP1R6F1_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R6F2":
                        btnForcing = this.btnTastiFunNewP1R6F2_Pagina1;
                        this.btnTastiFunNewP1R6F2_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R6F3":
                        btnForcing = this.btnTastiFunNewP1R6F3_Pagina1;
                        this.btnTastiFunNewP1R6F3_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Pagina1_Click);
                        return true;
                    // Worked case: "btnTastiFunNewP1R6F4" with nPagina = 1 ends here. btnForcing
                    // is set to btnTastiFunNewP1R6F4_Pagina1 and
                    // btnTastiFunNewP1R6F4_Pagina1_Click is appended to its Click list. The true
                    // result tells the caller that btnForcing now refers to that button.
                    case "btnTastiFunNewP1R6F4":
                        btnForcing = this.btnTastiFunNewP1R6F4_Pagina1;
                        this.btnTastiFunNewP1R6F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R6F5":
                        btnForcing = this.btnTastiFunNewP1R6F5_Pagina1;
                        this.btnTastiFunNewP1R6F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R6F6":
                        btnForcing = this.btnTastiFunNewP1R6F6_Pagina1;
                        this.btnTastiFunNewP1R6F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R6F7":
                        btnForcing = this.btnTastiFunNewP1R6F7_Pagina1;
                        this.btnTastiFunNewP1R6F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Pagina1_Click);
                        return true;
                    // In each case the assignment and the subscription name the same field and its
                    // matching handler. Every handler has the same EventHandler signature, so
                    // pairing one key's field with another key's handler would still compile and
                    // would attach the wrong handler to that button. When editing a case, keep the
                    // field name, the handler name and the page suffix in step.
                    case "btnTastiFunNewP1R7F1":
                        btnForcing = this.btnTastiFunNewP1R7F1_Pagina1;
                        this.btnTastiFunNewP1R7F1_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R7F2":
                        btnForcing = this.btnTastiFunNewP1R7F2_Pagina1;
                        this.btnTastiFunNewP1R7F2_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R7F3":
                        btnForcing = this.btnTastiFunNewP1R7F3_Pagina1;
                        this.btnTastiFunNewP1R7F3_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R7F4":
                        btnForcing = this.btnTastiFunNewP1R7F4_Pagina1;
                        this.btnTastiFunNewP1R7F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Pagina1_Click);
                        return true;
                    // The try covers only finding the button and attaching the handler. The
                    // handler is not called here, so an exception thrown later inside
                    // btnTastiFunNewP1R7F5_Pagina1_Click, or any other handler, is outside this
                    // try and is not reported by this method's message box.
                    case "btnTastiFunNewP1R7F5":
                        btnForcing = this.btnTastiFunNewP1R7F5_Pagina1;
                        this.btnTastiFunNewP1R7F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Pagina1_Click);
                        return true;
                    case "btnTastiFunNewP1R7F6":
                        btnForcing = this.btnTastiFunNewP1R7F6_Pagina1;
                        this.btnTastiFunNewP1R7F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Pagina1_Click);
                        return true;
                    // This is the last New label of the block and closes the 22-name New group.
                    // The P1R4 and P2R1 names follow.
                    case "btnTastiFunNewP1R7F7":
                        btnForcing = this.btnTastiFunNewP1R7F7_Pagina1;
                        this.btnTastiFunNewP1R7F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Pagina1_Click);
                        return true;
                    // The btnTastiFunP1R4 labels cover F2 to F7. They come after the New group,
                    // which has no effect on matching.
                    case "btnTastiFunP1R4F2":
                        btnForcing = this.btnTastiFunP1R4F2_Pagina1;
                        this.btnTastiFunP1R4F2_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R4F3":
                        btnForcing = this.btnTastiFunP1R4F3_Pagina1;
                        this.btnTastiFunP1R4F3_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R4F4":
                        btnForcing = this.btnTastiFunP1R4F4_Pagina1;
                        this.btnTastiFunP1R4F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R4F5":
                        btnForcing = this.btnTastiFunP1R4F5_Pagina1;
                        this.btnTastiFunP1R4F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Pagina1_Click);
                        return true;
                    // Worked case: "btnTastiFunP1R4F6" with nPagina = 1 gives
                    // btnTastiFunP1R4F6_Pagina1 and attaches btnTastiFunP1R4F6_Pagina1_Click. If
                    // the method is called twice with these arguments, the button's Click list
                    // holds the handler twice, and each click runs it twice.
                    case "btnTastiFunP1R4F6":
                        btnForcing = this.btnTastiFunP1R4F6_Pagina1;
                        this.btnTastiFunP1R4F6_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Pagina1_Click);
                        return true;
                    case "btnTastiFunP1R4F7":
                        btnForcing = this.btnTastiFunP1R4F7_Pagina1;
                        this.btnTastiFunP1R4F7_Pagina1.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Pagina1_Click);
                        return true;
                    // Names containing P2 are accepted inside the nPagina == 1 block too:
                    // "btnTastiFunP2R1F2" with nPagina = 1 gives btnTastiFunP2R1F2_Pagina1. The P2
                    // in the name and nPagina are independent, and only nPagina sets the _Pagina
                    // suffix. The P2R1 labels cover F2 to F5.
                    case "btnTastiFunP2R1F2":
                        btnForcing = this.btnTastiFunP2R1F2_Pagina1;
                        this.btnTastiFunP2R1F2_Pagina1.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Pagina1_Click);
                        return true;
                    case "btnTastiFunP2R1F3":
                        btnForcing = this.btnTastiFunP2R1F3_Pagina1;
                        this.btnTastiFunP2R1F3_Pagina1.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Pagina1_Click);
                        return true;
                    case "btnTastiFunP2R1F4":
                        btnForcing = this.btnTastiFunP2R1F4_Pagina1;
                        this.btnTastiFunP2R1F4_Pagina1.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Pagina1_Click);
                        return true;
                    case "btnTastiFunP2R1F5":
                        btnForcing = this.btnTastiFunP2R1F5_Pagina1;
                        this.btnTastiFunP2R1F5_Pagina1.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Pagina1_Click);
                        // This is the last label of the page 1 block. Every case returns true, so
                        // reaching the end of this switch means no label matched. Control then
                        // skips the remaining else-if branches and goes to the final return false.
                        return true;
                }
            }
            else if (nPagina == 2)
            {
                // The page 2 block repeats the page 1 labels one for one; only the _Pagina2 suffix
                // on each field and handler changes. The six blocks are kept in line by hand. A
                // name added to only one block is accepted only for that page, and the other pages
                // return false for it. A new key therefore needs a case in all six switches, each
                // naming that page's own button and handler.
                switch (sForcing)
                {
                    // Page 2 trace: sForcing = "btnTastiFunP1R1F3", nPagina = 2. The nPagina == 1
                    // test fails and this branch is taken. btnForcing becomes
                    // btnTastiFunP1R1F3_Pagina2, btnTastiFunP1R1F3_Pagina2_Click is added to its
                    // Click, and true is returned. The page 1 button with the same base name is a
                    // different object, and its Click list stays as it was.
                    case "btnTastiFunP1R1F3":
                        btnForcing = this.btnTastiFunP1R1F3_Pagina2;
                        this.btnTastiFunP1R1F3_Pagina2.Click += new System.EventHandler(btnTastiFunP1R1F3_Pagina2_Click);
                        return true;
                    // Each page has its own handler methods, so btnTastiFunP1R1F5_Pagina2_Click
                    // may behave differently from its _Pagina1 namesake. Which handler a forced
                    // key receives is decided only by nPagina.
                    case "btnTastiFunP1R1F5":
                        btnForcing = this.btnTastiFunP1R1F5_Pagina2;
                        this.btnTastiFunP1R1F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R1F6":
                        btnForcing = this.btnTastiFunP1R1F6_Pagina2;
                        this.btnTastiFunP1R1F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R1F7":
                        btnForcing = this.btnTastiFunP1R1F7_Pagina2;
                        this.btnTastiFunP1R1F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R1F8":
                        btnForcing = this.btnTastiFunP1R1F8_Pagina2;
                        this.btnTastiFunP1R1F8_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R1F9":
                        btnForcing = this.btnTastiFunP1R1F9_Pagina2;
                        this.btnTastiFunP1R1F9_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Pagina2_Click);
                        return true;
                    // Worked case on page 2: "btnTastiFunP1R2F2" gives btnTastiFunP1R2F2_Pagina2
                    // with handler btnTastiFunP1R2F2_Pagina2_Click. With nPagina = 1 the same name
                    // would have returned btnTastiFunP1R2F2_Pagina1 from the earlier block.
                    case "btnTastiFunP1R2F2":
                        btnForcing = this.btnTastiFunP1R2F2_Pagina2;
                        this.btnTastiFunP1R2F2_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R2F3":
                        btnForcing = this.btnTastiFunP1R2F3_Pagina2;
                        this.btnTastiFunP1R2F3_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R2F4":
                        btnForcing = this.btnTastiFunP1R2F4_Pagina2;
                        this.btnTastiFunP1R2F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R2F5":
                        btnForcing = this.btnTastiFunP1R2F5_Pagina2;
                        this.btnTastiFunP1R2F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R2F6":
                        btnForcing = this.btnTastiFunP1R2F6_Pagina2;
                        this.btnTastiFunP1R2F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R2F8":
                        btnForcing = this.btnTastiFunP1R2F8_Pagina2;
                        this.btnTastiFunP1R2F8_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R2F9":
                        btnForcing = this.btnTastiFunP1R2F9_Pagina2;
                        this.btnTastiFunP1R2F9_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R3F2":
                        btnForcing = this.btnTastiFunP1R3F2_Pagina2;
                        this.btnTastiFunP1R3F2_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R3F3":
                        btnForcing = this.btnTastiFunP1R3F3_Pagina2;
                        this.btnTastiFunP1R3F3_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R3F4":
                        btnForcing = this.btnTastiFunP1R3F4_Pagina2;
                        this.btnTastiFunP1R3F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R3F5":
                        btnForcing = this.btnTastiFunP1R3F5_Pagina2;
                        this.btnTastiFunP1R3F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Pagina2_Click);
                        return true;

                    // New labels on page 2 resolve to _Pagina2 fields. For example,
                    // "btnTastiFunNewP1R6F4" with nPagina = 2 gives btnTastiFunNewP1R6F4_Pagina2
                    // and btnTastiFunNewP1R6F4_Pagina2_Click.
                    case "btnTastiFunNewP1R3F4":
                        btnForcing = this.btnTastiFunNewP1R3F4_Pagina2;
                        this.btnTastiFunNewP1R3F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R1F7":
                        btnForcing = this.btnTastiFunNewP1R1F7_Pagina2;
                        this.btnTastiFunNewP1R1F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R2F6":
                        btnForcing = this.btnTastiFunNewP1R2F6_Pagina2;
                        this.btnTastiFunNewP1R2F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R2F7":
                        btnForcing = this.btnTastiFunNewP1R2F7_Pagina2;
                        this.btnTastiFunNewP1R2F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R3F5":
                        btnForcing = this.btnTastiFunNewP1R3F5_Pagina2;
                        this.btnTastiFunNewP1R3F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R3F6":
                        btnForcing = this.btnTastiFunNewP1R3F6_Pagina2;
                        this.btnTastiFunNewP1R3F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R3F7":
                        btnForcing = this.btnTastiFunNewP1R3F7_Pagina2;
                        this.btnTastiFunNewP1R3F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Pagina2_Click);
                        return true;
                    // "btnTastiFunNewP1R5F7" with nPagina = 2 gives btnTastiFunNewP1R5F7_Pagina2.
                    // The method does not check whether that button is currently visible or
                    // enabled; it only returns the field and adds the handler.
                    case "btnTastiFunNewP1R5F7":
                        btnForcing = this.btnTastiFunNewP1R5F7_Pagina2;
                        this.btnTastiFunNewP1R5F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F1":
                        btnForcing = this.btnTastiFunNewP1R6F1_Pagina2;
                        this.btnTastiFunNewP1R6F1_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F2":
                        btnForcing = this.btnTastiFunNewP1R6F2_Pagina2;
                        this.btnTastiFunNewP1R6F2_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F3":
                        btnForcing = this.btnTastiFunNewP1R6F3_Pagina2;
                        this.btnTastiFunNewP1R6F3_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F4":
                        btnForcing = this.btnTastiFunNewP1R6F4_Pagina2;
                        this.btnTastiFunNewP1R6F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F5":
                        btnForcing = this.btnTastiFunNewP1R6F5_Pagina2;
                        this.btnTastiFunNewP1R6F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F6":
                        btnForcing = this.btnTastiFunNewP1R6F6_Pagina2;
                        this.btnTastiFunNewP1R6F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R6F7":
                        btnForcing = this.btnTastiFunNewP1R6F7_Pagina2;
                        this.btnTastiFunNewP1R6F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F1":
                        btnForcing = this.btnTastiFunNewP1R7F1_Pagina2;
                        this.btnTastiFunNewP1R7F1_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F2":
                        btnForcing = this.btnTastiFunNewP1R7F2_Pagina2;
                        this.btnTastiFunNewP1R7F2_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F3":
                        btnForcing = this.btnTastiFunNewP1R7F3_Pagina2;
                        this.btnTastiFunNewP1R7F3_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F4":
                        btnForcing = this.btnTastiFunNewP1R7F4_Pagina2;
                        this.btnTastiFunNewP1R7F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F5":
                        btnForcing = this.btnTastiFunNewP1R7F5_Pagina2;
                        this.btnTastiFunNewP1R7F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F6":
                        btnForcing = this.btnTastiFunNewP1R7F6_Pagina2;
                        this.btnTastiFunNewP1R7F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunNewP1R7F7":
                        btnForcing = this.btnTastiFunNewP1R7F7_Pagina2;
                        this.btnTastiFunNewP1R7F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R4F2":
                        btnForcing = this.btnTastiFunP1R4F2_Pagina2;
                        this.btnTastiFunP1R4F2_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R4F3":
                        btnForcing = this.btnTastiFunP1R4F3_Pagina2;
                        this.btnTastiFunP1R4F3_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R4F4":
                        btnForcing = this.btnTastiFunP1R4F4_Pagina2;
                        this.btnTastiFunP1R4F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R4F5":
                        btnForcing = this.btnTastiFunP1R4F5_Pagina2;
                        this.btnTastiFunP1R4F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R4F6":
                        btnForcing = this.btnTastiFunP1R4F6_Pagina2;
                        this.btnTastiFunP1R4F6_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Pagina2_Click);
                        return true;
                    case "btnTastiFunP1R4F7":
                        btnForcing = this.btnTastiFunP1R4F7_Pagina2;
                        this.btnTastiFunP1R4F7_Pagina2.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Pagina2_Click);
                        return true;
                    // On page 2 the digit 2 appears in both these names and nPagina, but nothing
                    // here links the two. "btnTastiFunP2R1F5" resolves as it does on any page, and
                    // only the suffix changes to _Pagina2.
                    case "btnTastiFunP2R1F2":
                        btnForcing = this.btnTastiFunP2R1F2_Pagina2;
                        this.btnTastiFunP2R1F2_Pagina2.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Pagina2_Click);
                        return true;
                    case "btnTastiFunP2R1F3":
                        btnForcing = this.btnTastiFunP2R1F3_Pagina2;
                        this.btnTastiFunP2R1F3_Pagina2.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Pagina2_Click);
                        return true;
                    case "btnTastiFunP2R1F4":
                        btnForcing = this.btnTastiFunP2R1F4_Pagina2;
                        this.btnTastiFunP2R1F4_Pagina2.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Pagina2_Click);
                        return true;
                    // This is the last label of page 2. An unmatched name leaves this switch, and
                    // because the remaining branches are else-if, pages 3 to 6 are never tried. A
                    // name is looked up only on the page that was asked for.
                    case "btnTastiFunP2R1F5":
                        btnForcing = this.btnTastiFunP2R1F5_Pagina2;
                        this.btnTastiFunP2R1F5_Pagina2.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Pagina2_Click);
                        return true;
                }
            }
            else if (nPagina == 3)
            {
                // Inputs that are not one of the 49 labels behave here as on every page. null, "",
                // " btnTastiFunP1R1F3" with a leading space, and "BTNTASTIFUNP1R1F3" in other
                // casing all miss every label, because the comparison neither trims nor ignores
                // case. The method then returns false with btnForcing unchanged.
                switch (sForcing)
                {
                    // Trace: "btnTastiFunP1R1F3" with nPagina = 3 fails the tests for 1 and 2 and
                    // enters here. btnTastiFunP1R1F3_Pagina3_Click is added, and
                    // btnTastiFunP1R1F3_Pagina3 is returned through btnForcing. The chain is
                    // checked in order, so a higher page number only means more integer tests
                    // before its switch is reached.
                    case "btnTastiFunP1R1F3":
                        btnForcing = this.btnTastiFunP1R1F3_Pagina3;
                        this.btnTastiFunP1R1F3_Pagina3.Click += new System.EventHandler(btnTastiFunP1R1F3_Pagina3_Click);
                        return true;
                    // The handler is bound to the current form instance through this. If more than
                    // one BeamMainForm existed, each instance's call would affect only that
                    // instance's own buttons and handlers.
                    case "btnTastiFunP1R1F5":
                        btnForcing = this.btnTastiFunP1R1F5_Pagina3;
                        this.btnTastiFunP1R1F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R1F6":
                        btnForcing = this.btnTastiFunP1R1F6_Pagina3;
                        this.btnTastiFunP1R1F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R1F7":
                        btnForcing = this.btnTastiFunP1R1F7_Pagina3;
                        this.btnTastiFunP1R1F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R1F8":
                        btnForcing = this.btnTastiFunP1R1F8_Pagina3;
                        this.btnTastiFunP1R1F8_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R1F9":
                        btnForcing = this.btnTastiFunP1R1F9_Pagina3;
                        this.btnTastiFunP1R1F9_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Pagina3_Click);
                        return true;
                    // Worked case: "btnTastiFunP1R2F2" with nPagina = 3 gives
                    // btnTastiFunP1R2F2_Pagina3. If the same name is forced once for page 3 and
                    // once for page 5, two different buttons each gain one subscription, and
                    // neither list holds a duplicate.
                    case "btnTastiFunP1R2F2":
                        btnForcing = this.btnTastiFunP1R2F2_Pagina3;
                        this.btnTastiFunP1R2F2_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R2F3":
                        btnForcing = this.btnTastiFunP1R2F3_Pagina3;
                        this.btnTastiFunP1R2F3_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R2F4":
                        btnForcing = this.btnTastiFunP1R2F4_Pagina3;
                        this.btnTastiFunP1R2F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R2F5":
                        btnForcing = this.btnTastiFunP1R2F5_Pagina3;
                        this.btnTastiFunP1R2F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R2F6":
                        btnForcing = this.btnTastiFunP1R2F6_Pagina3;
                        this.btnTastiFunP1R2F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R2F8":
                        btnForcing = this.btnTastiFunP1R2F8_Pagina3;
                        this.btnTastiFunP1R2F8_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R2F9":
                        btnForcing = this.btnTastiFunP1R2F9_Pagina3;
                        this.btnTastiFunP1R2F9_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R3F2":
                        btnForcing = this.btnTastiFunP1R3F2_Pagina3;
                        this.btnTastiFunP1R3F2_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R3F3":
                        btnForcing = this.btnTastiFunP1R3F3_Pagina3;
                        this.btnTastiFunP1R3F3_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R3F4":
                        btnForcing = this.btnTastiFunP1R3F4_Pagina3;
                        this.btnTastiFunP1R3F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R3F5":
                        btnForcing = this.btnTastiFunP1R3F5_Pagina3;
                        this.btnTastiFunP1R3F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Pagina3_Click);
                        return true;

                    // The New block on page 3 returns btnTastiFunNewP1R3F4_Pagina3 for
                    // "btnTastiFunNewP1R3F4". That is a different button from
                    // btnTastiFunP1R3F4_Pagina3, which is returned for the label without New.
                    case "btnTastiFunNewP1R3F4":
                        btnForcing = this.btnTastiFunNewP1R3F4_Pagina3;
                        this.btnTastiFunNewP1R3F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R1F7":
                        btnForcing = this.btnTastiFunNewP1R1F7_Pagina3;
                        this.btnTastiFunNewP1R1F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R2F6":
                        btnForcing = this.btnTastiFunNewP1R2F6_Pagina3;
                        this.btnTastiFunNewP1R2F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R2F7":
                        btnForcing = this.btnTastiFunNewP1R2F7_Pagina3;
                        this.btnTastiFunNewP1R2F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R3F5":
                        btnForcing = this.btnTastiFunNewP1R3F5_Pagina3;
                        this.btnTastiFunNewP1R3F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R3F6":
                        btnForcing = this.btnTastiFunNewP1R3F6_Pagina3;
                        this.btnTastiFunNewP1R3F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R3F7":
                        btnForcing = this.btnTastiFunNewP1R3F7_Pagina3;
                        this.btnTastiFunNewP1R3F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Pagina3_Click);
                        return true;
                    // "btnTastiFunNewP1R5F7" with nPagina = 3 returns
                    // btnTastiFunNewP1R5F7_Pagina3. ButtonItem is a class, so afterwards the
                    // caller's btnForcing refers to the same object as the form's field, and any
                    // change made through it is seen on page 3's button.
                    case "btnTastiFunNewP1R5F7":
                        btnForcing = this.btnTastiFunNewP1R5F7_Pagina3;
                        this.btnTastiFunNewP1R5F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F1":
                        btnForcing = this.btnTastiFunNewP1R6F1_Pagina3;
                        this.btnTastiFunNewP1R6F1_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F2":
                        btnForcing = this.btnTastiFunNewP1R6F2_Pagina3;
                        this.btnTastiFunNewP1R6F2_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F3":
                        btnForcing = this.btnTastiFunNewP1R6F3_Pagina3;
                        this.btnTastiFunNewP1R6F3_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F4":
                        btnForcing = this.btnTastiFunNewP1R6F4_Pagina3;
                        this.btnTastiFunNewP1R6F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F5":
                        btnForcing = this.btnTastiFunNewP1R6F5_Pagina3;
                        this.btnTastiFunNewP1R6F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F6":
                        btnForcing = this.btnTastiFunNewP1R6F6_Pagina3;
                        this.btnTastiFunNewP1R6F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R6F7":
                        btnForcing = this.btnTastiFunNewP1R6F7_Pagina3;
                        this.btnTastiFunNewP1R6F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F1":
                        btnForcing = this.btnTastiFunNewP1R7F1_Pagina3;
                        this.btnTastiFunNewP1R7F1_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F2":
                        btnForcing = this.btnTastiFunNewP1R7F2_Pagina3;
                        this.btnTastiFunNewP1R7F2_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F3":
                        btnForcing = this.btnTastiFunNewP1R7F3_Pagina3;
                        this.btnTastiFunNewP1R7F3_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F4":
                        btnForcing = this.btnTastiFunNewP1R7F4_Pagina3;
                        this.btnTastiFunNewP1R7F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F5":
                        btnForcing = this.btnTastiFunNewP1R7F5_Pagina3;
                        this.btnTastiFunNewP1R7F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F6":
                        btnForcing = this.btnTastiFunNewP1R7F6_Pagina3;
                        this.btnTastiFunNewP1R7F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunNewP1R7F7":
                        btnForcing = this.btnTastiFunNewP1R7F7_Pagina3;
                        this.btnTastiFunNewP1R7F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Pagina3_Click);
                        return true;
                    // The page 3 P1R4 cases start here. "btnTastiFunP1R4F1" and
                    // "btnTastiFunP1R4F8" find no label and return false, on this page as on the
                    // others.
                    case "btnTastiFunP1R4F2":
                        btnForcing = this.btnTastiFunP1R4F2_Pagina3;
                        this.btnTastiFunP1R4F2_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R4F3":
                        btnForcing = this.btnTastiFunP1R4F3_Pagina3;
                        this.btnTastiFunP1R4F3_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R4F4":
                        btnForcing = this.btnTastiFunP1R4F4_Pagina3;
                        this.btnTastiFunP1R4F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R4F5":
                        btnForcing = this.btnTastiFunP1R4F5_Pagina3;
                        this.btnTastiFunP1R4F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R4F6":
                        btnForcing = this.btnTastiFunP1R4F6_Pagina3;
                        this.btnTastiFunP1R4F6_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Pagina3_Click);
                        return true;
                    case "btnTastiFunP1R4F7":
                        btnForcing = this.btnTastiFunP1R4F7_Pagina3;
                        this.btnTastiFunP1R4F7_Pagina3.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Pagina3_Click);
                        return true;
                    // The subscription belongs to the button object the field holds when this line
                    // runs. If another object were later stored in the field, it would not carry
                    // this subscription, and the earlier object would keep it.
                    case "btnTastiFunP2R1F2":
                        btnForcing = this.btnTastiFunP2R1F2_Pagina3;
                        this.btnTastiFunP2R1F2_Pagina3.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Pagina3_Click);
                        return true;
                    case "btnTastiFunP2R1F3":
                        btnForcing = this.btnTastiFunP2R1F3_Pagina3;
                        this.btnTastiFunP2R1F3_Pagina3.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Pagina3_Click);
                        return true;
                    case "btnTastiFunP2R1F4":
                        btnForcing = this.btnTastiFunP2R1F4_Pagina3;
                        this.btnTastiFunP2R1F4_Pagina3.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Pagina3_Click);
                        return true;
                    // This is the last label of the page 3 block. Like every case, it returns
                    // before the catch or the final return false can run.
                    case "btnTastiFunP2R1F5":
                        btnForcing = this.btnTastiFunP2R1F5_Pagina3;
                        this.btnTastiFunP2R1F5_Pagina3.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Pagina3_Click);
                        return true;
                }
            }
            else if (nPagina == 4)
            {
                // A caller that passes a ref variable already holding a button gets it overwritten
                // only on a match; on a miss the earlier button stays. The return value, not the
                // contents of btnForcing, shows whether the lookup succeeded. C# requires a ref
                // argument to be definitely assigned, so the caller must initialise it first, for
                // example to null.
                switch (sForcing)
                {
                    // Trace: "btnTastiFunP1R1F3" with nPagina = 4 gives btnTastiFunP1R1F3_Pagina4
                    // and attaches btnTastiFunP1R1F3_Pagina4_Click. As on the other pages, this
                    // first case names its handler without this.
                    case "btnTastiFunP1R1F3":
                        btnForcing = this.btnTastiFunP1R1F3_Pagina4;
                        this.btnTastiFunP1R1F3_Pagina4.Click += new System.EventHandler(btnTastiFunP1R1F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R1F5":
                        btnForcing = this.btnTastiFunP1R1F5_Pagina4;
                        this.btnTastiFunP1R1F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R1F6":
                        btnForcing = this.btnTastiFunP1R1F6_Pagina4;
                        this.btnTastiFunP1R1F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R1F7":
                        btnForcing = this.btnTastiFunP1R1F7_Pagina4;
                        this.btnTastiFunP1R1F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R1F8":
                        btnForcing = this.btnTastiFunP1R1F8_Pagina4;
                        this.btnTastiFunP1R1F8_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Pagina4_Click);
                        return true;
                    // Worked case: "btnTastiFunP1R1F9" with nPagina = 4 gives
                    // btnTastiFunP1R1F9_Pagina4, and btnTastiFunP1R1F9_Pagina4_Click is appended
                    // to its Click list.
                    case "btnTastiFunP1R1F9":
                        btnForcing = this.btnTastiFunP1R1F9_Pagina4;
                        this.btnTastiFunP1R1F9_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R2F2":
                        btnForcing = this.btnTastiFunP1R2F2_Pagina4;
                        this.btnTastiFunP1R2F2_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R2F3":
                        btnForcing = this.btnTastiFunP1R2F3_Pagina4;
                        this.btnTastiFunP1R2F3_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R2F4":
                        btnForcing = this.btnTastiFunP1R2F4_Pagina4;
                        this.btnTastiFunP1R2F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R2F5":
                        btnForcing = this.btnTastiFunP1R2F5_Pagina4;
                        this.btnTastiFunP1R2F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R2F6":
                        btnForcing = this.btnTastiFunP1R2F6_Pagina4;
                        this.btnTastiFunP1R2F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Pagina4_Click);
                        return true;
                    // "btnTastiFunP1R2F8" on page 4 gives btnTastiFunP1R2F8_Pagina4. The name just
                    // below F8 in this group is F6, so "btnTastiFunP1R2F7" with nPagina = 4 still
                    // returns false.
                    case "btnTastiFunP1R2F8":
                        btnForcing = this.btnTastiFunP1R2F8_Pagina4;
                        this.btnTastiFunP1R2F8_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R2F9":
                        btnForcing = this.btnTastiFunP1R2F9_Pagina4;
                        this.btnTastiFunP1R2F9_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R3F2":
                        btnForcing = this.btnTastiFunP1R3F2_Pagina4;
                        this.btnTastiFunP1R3F2_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R3F3":
                        btnForcing = this.btnTastiFunP1R3F3_Pagina4;
                        this.btnTastiFunP1R3F3_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R3F4":
                        btnForcing = this.btnTastiFunP1R3F4_Pagina4;
                        this.btnTastiFunP1R3F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R3F5":
                        btnForcing = this.btnTastiFunP1R3F5_Pagina4;
                        this.btnTastiFunP1R3F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Pagina4_Click);
                        return true;

                    // New labels on page 4: "btnTastiFunNewP1R7F7" gives
                    // btnTastiFunNewP1R7F7_Pagina4, while "btnTastiFunNewP1R7F8" is not a label
                    // and returns false.
                    case "btnTastiFunNewP1R3F4":
                        btnForcing = this.btnTastiFunNewP1R3F4_Pagina4;
                        this.btnTastiFunNewP1R3F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R1F7":
                        btnForcing = this.btnTastiFunNewP1R1F7_Pagina4;
                        this.btnTastiFunNewP1R1F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R2F6":
                        btnForcing = this.btnTastiFunNewP1R2F6_Pagina4;
                        this.btnTastiFunNewP1R2F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R2F7":
                        btnForcing = this.btnTastiFunNewP1R2F7_Pagina4;
                        this.btnTastiFunNewP1R2F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R3F5":
                        btnForcing = this.btnTastiFunNewP1R3F5_Pagina4;
                        this.btnTastiFunNewP1R3F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R3F6":
                        btnForcing = this.btnTastiFunNewP1R3F6_Pagina4;
                        this.btnTastiFunNewP1R3F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R3F7":
                        btnForcing = this.btnTastiFunNewP1R3F7_Pagina4;
                        this.btnTastiFunNewP1R3F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R5F7":
                        btnForcing = this.btnTastiFunNewP1R5F7_Pagina4;
                        this.btnTastiFunNewP1R5F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F1":
                        btnForcing = this.btnTastiFunNewP1R6F1_Pagina4;
                        this.btnTastiFunNewP1R6F1_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F2":
                        btnForcing = this.btnTastiFunNewP1R6F2_Pagina4;
                        this.btnTastiFunNewP1R6F2_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F3":
                        btnForcing = this.btnTastiFunNewP1R6F3_Pagina4;
                        this.btnTastiFunNewP1R6F3_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F4":
                        btnForcing = this.btnTastiFunNewP1R6F4_Pagina4;
                        this.btnTastiFunNewP1R6F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F5":
                        btnForcing = this.btnTastiFunNewP1R6F5_Pagina4;
                        this.btnTastiFunNewP1R6F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F6":
                        btnForcing = this.btnTastiFunNewP1R6F6_Pagina4;
                        this.btnTastiFunNewP1R6F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R6F7":
                        btnForcing = this.btnTastiFunNewP1R6F7_Pagina4;
                        this.btnTastiFunNewP1R6F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F1":
                        btnForcing = this.btnTastiFunNewP1R7F1_Pagina4;
                        this.btnTastiFunNewP1R7F1_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F2":
                        btnForcing = this.btnTastiFunNewP1R7F2_Pagina4;
                        this.btnTastiFunNewP1R7F2_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F3":
                        btnForcing = this.btnTastiFunNewP1R7F3_Pagina4;
                        this.btnTastiFunNewP1R7F3_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F4":
                        btnForcing = this.btnTastiFunNewP1R7F4_Pagina4;
                        this.btnTastiFunNewP1R7F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F5":
                        btnForcing = this.btnTastiFunNewP1R7F5_Pagina4;
                        this.btnTastiFunNewP1R7F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F6":
                        btnForcing = this.btnTastiFunNewP1R7F6_Pagina4;
                        this.btnTastiFunNewP1R7F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Pagina4_Click);
                        return true;
                    case "btnTastiFunNewP1R7F7":
                        btnForcing = this.btnTastiFunNewP1R7F7_Pagina4;
                        this.btnTastiFunNewP1R7F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R4F2":
                        btnForcing = this.btnTastiFunP1R4F2_Pagina4;
                        this.btnTastiFunP1R4F2_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R4F3":
                        btnForcing = this.btnTastiFunP1R4F3_Pagina4;
                        this.btnTastiFunP1R4F3_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R4F4":
                        btnForcing = this.btnTastiFunP1R4F4_Pagina4;
                        this.btnTastiFunP1R4F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R4F5":
                        btnForcing = this.btnTastiFunP1R4F5_Pagina4;
                        this.btnTastiFunP1R4F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R4F6":
                        btnForcing = this.btnTastiFunP1R4F6_Pagina4;
                        this.btnTastiFunP1R4F6_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Pagina4_Click);
                        return true;
                    case "btnTastiFunP1R4F7":
                        btnForcing = this.btnTastiFunP1R4F7_Pagina4;
                        this.btnTastiFunP1R4F7_Pagina4.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Pagina4_Click);
                        return true;
                    // The P2R1 labels on page 4 accept F2 to F5. "btnTastiFunP2R1F1" and
                    // "btnTastiFunP2R1F6" return false here, as they do on every page.
                    case "btnTastiFunP2R1F2":
                        btnForcing = this.btnTastiFunP2R1F2_Pagina4;
                        this.btnTastiFunP2R1F2_Pagina4.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Pagina4_Click);
                        return true;
                    case "btnTastiFunP2R1F3":
                        btnForcing = this.btnTastiFunP2R1F3_Pagina4;
                        this.btnTastiFunP2R1F3_Pagina4.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Pagina4_Click);
                        return true;
                    case "btnTastiFunP2R1F4":
                        btnForcing = this.btnTastiFunP2R1F4_Pagina4;
                        this.btnTastiFunP2R1F4_Pagina4.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Pagina4_Click);
                        return true;
                    case "btnTastiFunP2R1F5":
                        btnForcing = this.btnTastiFunP2R1F5_Pagina4;
                        this.btnTastiFunP2R1F5_Pagina4.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Pagina4_Click);
                        return true;
                }
            }
            else if (nPagina == 5)
            {
                // The page 5 block has the same 49 labels, with _Pagina5 fields and handlers. Each
                // subscription is made only on this page's button. Forcing a key on page 5 adds
                // nothing to the same-named keys on pages 1 to 4 or 6, and repeated calls for page
                // 5 grow only the page 5 button's list.
                switch (sForcing)
                {
                    // Trace: "btnTastiFunP1R1F3" with nPagina = 5 fails the tests for pages 1 to 4
                    // and enters this block. btnTastiFunP1R1F3_Pagina5_Click is added, and
                    // btnTastiFunP1R1F3_Pagina5 is returned.
                    case "btnTastiFunP1R1F3":
                        btnForcing = this.btnTastiFunP1R1F3_Pagina5;
                        this.btnTastiFunP1R1F3_Pagina5.Click += new System.EventHandler(btnTastiFunP1R1F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R1F5":
                        btnForcing = this.btnTastiFunP1R1F5_Pagina5;
                        this.btnTastiFunP1R1F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R1F6":
                        btnForcing = this.btnTastiFunP1R1F6_Pagina5;
                        this.btnTastiFunP1R1F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R1F7":
                        btnForcing = this.btnTastiFunP1R1F7_Pagina5;
                        this.btnTastiFunP1R1F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R1F8":
                        btnForcing = this.btnTastiFunP1R1F8_Pagina5;
                        this.btnTastiFunP1R1F8_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R1F9":
                        btnForcing = this.btnTastiFunP1R1F9_Pagina5;
                        this.btnTastiFunP1R1F9_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R2F2":
                        btnForcing = this.btnTastiFunP1R2F2_Pagina5;
                        this.btnTastiFunP1R2F2_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R2F3":
                        btnForcing = this.btnTastiFunP1R2F3_Pagina5;
                        this.btnTastiFunP1R2F3_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R2F4":
                        btnForcing = this.btnTastiFunP1R2F4_Pagina5;
                        this.btnTastiFunP1R2F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R2F5":
                        btnForcing = this.btnTastiFunP1R2F5_Pagina5;
                        this.btnTastiFunP1R2F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R2F6":
                        btnForcing = this.btnTastiFunP1R2F6_Pagina5;
                        this.btnTastiFunP1R2F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Pagina5_Click);
                        return true;
                    // Worked case: "btnTastiFunP1R2F8" with nPagina = 5 gives
                    // btnTastiFunP1R2F8_Pagina5. "btnTastiFunP1R2F8 " with a trailing space misses
                    // and returns false.
                    case "btnTastiFunP1R2F8":
                        btnForcing = this.btnTastiFunP1R2F8_Pagina5;
                        this.btnTastiFunP1R2F8_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R2F9":
                        btnForcing = this.btnTastiFunP1R2F9_Pagina5;
                        this.btnTastiFunP1R2F9_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R3F2":
                        btnForcing = this.btnTastiFunP1R3F2_Pagina5;
                        this.btnTastiFunP1R3F2_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R3F3":
                        btnForcing = this.btnTastiFunP1R3F3_Pagina5;
                        this.btnTastiFunP1R3F3_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R3F4":
                        btnForcing = this.btnTastiFunP1R3F4_Pagina5;
                        this.btnTastiFunP1R3F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R3F5":
                        btnForcing = this.btnTastiFunP1R3F5_Pagina5;
                        this.btnTastiFunP1R3F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Pagina5_Click);
                        return true;

                    // New labels on page 5: with nPagina = 5, "btnTastiFunNewP1R1F7" returns
                    // btnTastiFunNewP1R1F7_Pagina5. The name without New, "btnTastiFunP1R1F7",
                    // returns btnTastiFunP1R1F7_Pagina5, a different button with its own handler.
                    case "btnTastiFunNewP1R3F4":
                        btnForcing = this.btnTastiFunNewP1R3F4_Pagina5;
                        this.btnTastiFunNewP1R3F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R1F7":
                        btnForcing = this.btnTastiFunNewP1R1F7_Pagina5;
                        this.btnTastiFunNewP1R1F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R2F6":
                        btnForcing = this.btnTastiFunNewP1R2F6_Pagina5;
                        this.btnTastiFunNewP1R2F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R2F7":
                        btnForcing = this.btnTastiFunNewP1R2F7_Pagina5;
                        this.btnTastiFunNewP1R2F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R3F5":
                        btnForcing = this.btnTastiFunNewP1R3F5_Pagina5;
                        this.btnTastiFunNewP1R3F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R3F6":
                        btnForcing = this.btnTastiFunNewP1R3F6_Pagina5;
                        this.btnTastiFunNewP1R3F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R3F7":
                        btnForcing = this.btnTastiFunNewP1R3F7_Pagina5;
                        this.btnTastiFunNewP1R3F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R5F7":
                        btnForcing = this.btnTastiFunNewP1R5F7_Pagina5;
                        this.btnTastiFunNewP1R5F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F1":
                        btnForcing = this.btnTastiFunNewP1R6F1_Pagina5;
                        this.btnTastiFunNewP1R6F1_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F2":
                        btnForcing = this.btnTastiFunNewP1R6F2_Pagina5;
                        this.btnTastiFunNewP1R6F2_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F3":
                        btnForcing = this.btnTastiFunNewP1R6F3_Pagina5;
                        this.btnTastiFunNewP1R6F3_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F4":
                        btnForcing = this.btnTastiFunNewP1R6F4_Pagina5;
                        this.btnTastiFunNewP1R6F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F5":
                        btnForcing = this.btnTastiFunNewP1R6F5_Pagina5;
                        this.btnTastiFunNewP1R6F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F6":
                        btnForcing = this.btnTastiFunNewP1R6F6_Pagina5;
                        this.btnTastiFunNewP1R6F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R6F7":
                        btnForcing = this.btnTastiFunNewP1R6F7_Pagina5;
                        this.btnTastiFunNewP1R6F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F1":
                        btnForcing = this.btnTastiFunNewP1R7F1_Pagina5;
                        this.btnTastiFunNewP1R7F1_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F2":
                        btnForcing = this.btnTastiFunNewP1R7F2_Pagina5;
                        this.btnTastiFunNewP1R7F2_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F3":
                        btnForcing = this.btnTastiFunNewP1R7F3_Pagina5;
                        this.btnTastiFunNewP1R7F3_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F4":
                        btnForcing = this.btnTastiFunNewP1R7F4_Pagina5;
                        this.btnTastiFunNewP1R7F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F5":
                        btnForcing = this.btnTastiFunNewP1R7F5_Pagina5;
                        this.btnTastiFunNewP1R7F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F6":
                        btnForcing = this.btnTastiFunNewP1R7F6_Pagina5;
                        this.btnTastiFunNewP1R7F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Pagina5_Click);
                        return true;
                    case "btnTastiFunNewP1R7F7":
                        btnForcing = this.btnTastiFunNewP1R7F7_Pagina5;
                        this.btnTastiFunNewP1R7F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Pagina5_Click);
                        return true;
                    // The P1R4 cases on page 5: "btnTastiFunP1R4F2" gives
                    // btnTastiFunP1R4F2_Pagina5 and attaches btnTastiFunP1R4F2_Pagina5_Click.
                    case "btnTastiFunP1R4F2":
                        btnForcing = this.btnTastiFunP1R4F2_Pagina5;
                        this.btnTastiFunP1R4F2_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R4F3":
                        btnForcing = this.btnTastiFunP1R4F3_Pagina5;
                        this.btnTastiFunP1R4F3_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R4F4":
                        btnForcing = this.btnTastiFunP1R4F4_Pagina5;
                        this.btnTastiFunP1R4F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R4F5":
                        btnForcing = this.btnTastiFunP1R4F5_Pagina5;
                        this.btnTastiFunP1R4F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R4F6":
                        btnForcing = this.btnTastiFunP1R4F6_Pagina5;
                        this.btnTastiFunP1R4F6_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Pagina5_Click);
                        return true;
                    case "btnTastiFunP1R4F7":
                        btnForcing = this.btnTastiFunP1R4F7_Pagina5;
                        this.btnTastiFunP1R4F7_Pagina5.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Pagina5_Click);
                        return true;
                    // The P2R1 labels on page 5: "btnTastiFunP2R1F3" with nPagina = 5 returns
                    // btnTastiFunP2R1F3_Pagina5. The digit in the name plays no part in choosing
                    // the page.
                    case "btnTastiFunP2R1F2":
                        btnForcing = this.btnTastiFunP2R1F2_Pagina5;
                        this.btnTastiFunP2R1F2_Pagina5.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Pagina5_Click);
                        return true;
                    case "btnTastiFunP2R1F3":
                        btnForcing = this.btnTastiFunP2R1F3_Pagina5;
                        this.btnTastiFunP2R1F3_Pagina5.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Pagina5_Click);
                        return true;
                    case "btnTastiFunP2R1F4":
                        btnForcing = this.btnTastiFunP2R1F4_Pagina5;
                        this.btnTastiFunP2R1F4_Pagina5.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Pagina5_Click);
                        return true;
                    // This is the last label of page 5. If control reaches the end of this switch,
                    // it skips the page 6 test and goes to the final return false.
                    case "btnTastiFunP2R1F5":
                        btnForcing = this.btnTastiFunP2R1F5_Pagina5;
                        this.btnTastiFunP2R1F5_Pagina5.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Pagina5_Click);
                        return true;
                }                                
            }
            else if (nPagina == 6)
            {
                // Page 6 is the last branch, and the chain has no final else, so any nPagina above
                // 6 or below 1 passes this test without entering a switch. The labels and their
                // order in this block match page 1, with every field and handler carrying
                // _Pagina6.
                switch (sForcing)
                {
                    // Trace: "btnTastiFunP1R1F3" with nPagina = 6 runs through all five earlier
                    // tests, enters here, attaches btnTastiFunP1R1F3_Pagina6_Click and returns
                    // btnTastiFunP1R1F3_Pagina6 with true.
                    case "btnTastiFunP1R1F3":
                        btnForcing = this.btnTastiFunP1R1F3_Pagina6;
                        this.btnTastiFunP1R1F3_Pagina6.Click += new System.EventHandler(btnTastiFunP1R1F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R1F5":
                        btnForcing = this.btnTastiFunP1R1F5_Pagina6;
                        this.btnTastiFunP1R1F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R1F5_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R1F6":
                        btnForcing = this.btnTastiFunP1R1F6_Pagina6;
                        this.btnTastiFunP1R1F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R1F6_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R1F7":
                        btnForcing = this.btnTastiFunP1R1F7_Pagina6;
                        this.btnTastiFunP1R1F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R1F7_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R1F8":
                        btnForcing = this.btnTastiFunP1R1F8_Pagina6;
                        this.btnTastiFunP1R1F8_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R1F8_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R1F9":
                        btnForcing = this.btnTastiFunP1R1F9_Pagina6;
                        this.btnTastiFunP1R1F9_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R1F9_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R2F2":
                        btnForcing = this.btnTastiFunP1R2F2_Pagina6;
                        this.btnTastiFunP1R2F2_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F2_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R2F3":
                        btnForcing = this.btnTastiFunP1R2F3_Pagina6;
                        this.btnTastiFunP1R2F3_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R2F4":
                        btnForcing = this.btnTastiFunP1R2F4_Pagina6;
                        this.btnTastiFunP1R2F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F4_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R2F5":
                        btnForcing = this.btnTastiFunP1R2F5_Pagina6;
                        this.btnTastiFunP1R2F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F5_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R2F6":
                        btnForcing = this.btnTastiFunP1R2F6_Pagina6;
                        this.btnTastiFunP1R2F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F6_Pagina6_Click);
                        return true;
                    // "btnTastiFunP1R2F8" with nPagina = 6 gives btnTastiFunP1R2F8_Pagina6. Each
                    // call adds one more copy of btnTastiFunP1R2F8_Pagina6_Click to that button.
                    case "btnTastiFunP1R2F8":
                        btnForcing = this.btnTastiFunP1R2F8_Pagina6;
                        this.btnTastiFunP1R2F8_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F8_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R2F9":
                        btnForcing = this.btnTastiFunP1R2F9_Pagina6;
                        this.btnTastiFunP1R2F9_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R2F9_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R3F2":
                        btnForcing = this.btnTastiFunP1R3F2_Pagina6;
                        this.btnTastiFunP1R3F2_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R3F2_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R3F3":
                        btnForcing = this.btnTastiFunP1R3F3_Pagina6;
                        this.btnTastiFunP1R3F3_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R3F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R3F4":
                        btnForcing = this.btnTastiFunP1R3F4_Pagina6;
                        this.btnTastiFunP1R3F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R3F4_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R3F5":
                        btnForcing = this.btnTastiFunP1R3F5_Pagina6;
                        this.btnTastiFunP1R3F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R3F5_Pagina6_Click);
                        return true;

                    // New labels on page 6 follow the same rule: "btnTastiFunNewP1R3F4" gives
                    // btnTastiFunNewP1R3F4_Pagina6 with btnTastiFunNewP1R3F4_Pagina6_Click.
                    case "btnTastiFunNewP1R3F4":
                        btnForcing = this.btnTastiFunNewP1R3F4_Pagina6;
                        this.btnTastiFunNewP1R3F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R3F4_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R1F7":
                        btnForcing = this.btnTastiFunNewP1R1F7_Pagina6;
                        this.btnTastiFunNewP1R1F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R1F7_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R2F6":
                        btnForcing = this.btnTastiFunNewP1R2F6_Pagina6;
                        this.btnTastiFunNewP1R2F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R2F6_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R2F7":
                        btnForcing = this.btnTastiFunNewP1R2F7_Pagina6;
                        this.btnTastiFunNewP1R2F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R2F7_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R3F5":
                        btnForcing = this.btnTastiFunNewP1R3F5_Pagina6;
                        this.btnTastiFunNewP1R3F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R3F5_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R3F6":
                        btnForcing = this.btnTastiFunNewP1R3F6_Pagina6;
                        this.btnTastiFunNewP1R3F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R3F6_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R3F7":
                        btnForcing = this.btnTastiFunNewP1R3F7_Pagina6;
                        this.btnTastiFunNewP1R3F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R3F7_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R5F7":
                        btnForcing = this.btnTastiFunNewP1R5F7_Pagina6;
                        this.btnTastiFunNewP1R5F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R5F7_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F1":
                        btnForcing = this.btnTastiFunNewP1R6F1_Pagina6;
                        this.btnTastiFunNewP1R6F1_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F1_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F2":
                        btnForcing = this.btnTastiFunNewP1R6F2_Pagina6;
                        this.btnTastiFunNewP1R6F2_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F2_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F3":
                        btnForcing = this.btnTastiFunNewP1R6F3_Pagina6;
                        this.btnTastiFunNewP1R6F3_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F4":
                        btnForcing = this.btnTastiFunNewP1R6F4_Pagina6;
                        this.btnTastiFunNewP1R6F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F4_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F5":
                        btnForcing = this.btnTastiFunNewP1R6F5_Pagina6;
                        this.btnTastiFunNewP1R6F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F5_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F6":
                        btnForcing = this.btnTastiFunNewP1R6F6_Pagina6;
                        this.btnTastiFunNewP1R6F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F6_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R6F7":
                        btnForcing = this.btnTastiFunNewP1R6F7_Pagina6;
                        this.btnTastiFunNewP1R6F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R6F7_Pagina6_Click);
                        return true;
                    // Worked case: "btnTastiFunNewP1R7F1" with nPagina = 6 gives
                    // btnTastiFunNewP1R7F1_Pagina6 and its _Pagina6 handler. With nPagina = 7 the
                    // same name returns false, because no block exists for that value.
                    case "btnTastiFunNewP1R7F1":
                        btnForcing = this.btnTastiFunNewP1R7F1_Pagina6;
                        this.btnTastiFunNewP1R7F1_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F1_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R7F2":
                        btnForcing = this.btnTastiFunNewP1R7F2_Pagina6;
                        this.btnTastiFunNewP1R7F2_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F2_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R7F3":
                        btnForcing = this.btnTastiFunNewP1R7F3_Pagina6;
                        this.btnTastiFunNewP1R7F3_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R7F4":
                        btnForcing = this.btnTastiFunNewP1R7F4_Pagina6;
                        this.btnTastiFunNewP1R7F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F4_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R7F5":
                        btnForcing = this.btnTastiFunNewP1R7F5_Pagina6;
                        this.btnTastiFunNewP1R7F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F5_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R7F6":
                        btnForcing = this.btnTastiFunNewP1R7F6_Pagina6;
                        this.btnTastiFunNewP1R7F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F6_Pagina6_Click);
                        return true;
                    case "btnTastiFunNewP1R7F7":
                        btnForcing = this.btnTastiFunNewP1R7F7_Pagina6;
                        this.btnTastiFunNewP1R7F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunNewP1R7F7_Pagina6_Click);
                        return true;
                    // The P1R4 cases on page 6: "btnTastiFunP1R4F2" gives
                    // btnTastiFunP1R4F2_Pagina6, and "btnTastiFunP1R4F1" returns false.
                    case "btnTastiFunP1R4F2":
                        btnForcing = this.btnTastiFunP1R4F2_Pagina6;
                        this.btnTastiFunP1R4F2_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R4F2_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R4F3":
                        btnForcing = this.btnTastiFunP1R4F3_Pagina6;
                        this.btnTastiFunP1R4F3_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R4F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R4F4":
                        btnForcing = this.btnTastiFunP1R4F4_Pagina6;
                        this.btnTastiFunP1R4F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R4F4_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R4F5":
                        btnForcing = this.btnTastiFunP1R4F5_Pagina6;
                        this.btnTastiFunP1R4F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R4F5_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R4F6":
                        btnForcing = this.btnTastiFunP1R4F6_Pagina6;
                        this.btnTastiFunP1R4F6_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R4F6_Pagina6_Click);
                        return true;
                    case "btnTastiFunP1R4F7":
                        btnForcing = this.btnTastiFunP1R4F7_Pagina6;
                        this.btnTastiFunP1R4F7_Pagina6.Click += new System.EventHandler(this.btnTastiFunP1R4F7_Pagina6_Click);
                        return true;
                    // The P2R1 labels on page 6: "btnTastiFunP2R1F2" with nPagina = 6 gives
                    // btnTastiFunP2R1F2_Pagina6 and btnTastiFunP2R1F2_Pagina6_Click.
                    case "btnTastiFunP2R1F2":
                        btnForcing = this.btnTastiFunP2R1F2_Pagina6;
                        this.btnTastiFunP2R1F2_Pagina6.Click += new System.EventHandler(this.btnTastiFunP2R1F2_Pagina6_Click);
                        return true;
                    case "btnTastiFunP2R1F3":
                        btnForcing = this.btnTastiFunP2R1F3_Pagina6;
                        this.btnTastiFunP2R1F3_Pagina6.Click += new System.EventHandler(this.btnTastiFunP2R1F3_Pagina6_Click);
                        return true;
                    case "btnTastiFunP2R1F4":
                        btnForcing = this.btnTastiFunP2R1F4_Pagina6;
                        this.btnTastiFunP2R1F4_Pagina6.Click += new System.EventHandler(this.btnTastiFunP2R1F4_Pagina6_Click);
                        return true;
                    // This is the last case of the last block. After this switch the try ends. The
                    // statement after the catch is reached in only three ways: an unmatched name,
                    // a page number outside 1 to 6, or a caught exception.
                    case "btnTastiFunP2R1F5":
                        btnForcing = this.btnTastiFunP2R1F5_Pagina6;
                        this.btnTastiFunP2R1F5_Pagina6.Click += new System.EventHandler(this.btnTastiFunP2R1F5_Pagina6_Click);
                        return true;
                }
            }

            } catch (Exception e) { MessageBox.Show(this, e.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop); }
            // This is the shared exit for every failure. Either no label matched on the chosen
            // page, nPagina was outside 1 to 6, or the catch ran. The catch shows e.Message in a
            // modal box owned by this form, with the form's Text as caption and the Stop icon.
            // MessageBox.Show blocks until OK is pressed, so the caller gets false only after the
            // box is closed. Only the message text is shown; the exception type and stack trace
            // are not kept.
            return false;
        }
    }
}
