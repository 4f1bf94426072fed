namespace BeamBoard
{
    public partial class BeamMainForm
    {
        private void InitializeComponentPart4()
        {
            this.btnTastiFunP1R2F9_Pagina1.Name = "btnTastiFunP1R2F9_Pagina1";
            // 
            // btnTastiFunP1R3F2_Pagina1
            // 
            this.btnTastiFunP1R3F2_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F2_Pagina1.Name = "btnTastiFunP1R3F2_Pagina1";
            // 
            // btnTastiFunP1R3F3_Pagina1
            // 
            this.btnTastiFunP1R3F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F3_Pagina1.Name = "btnTastiFunP1R3F3_Pagina1";
            // 
            // btnTastiFunP1R3F4_Pagina1
            // 
            this.btnTastiFunP1R3F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F4_Pagina1.Name = "btnTastiFunP1R3F4_Pagina1";
            // 
            // btnTastiFunP1R3F5_Pagina1
            // 
            this.btnTastiFunP1R3F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F5_Pagina1.Name = "btnTastiFunP1R3F5_Pagina1";
            // 
            // btnTastiFunNewP1R3F4_Pagina1
            // 
            this.btnTastiFunNewP1R3F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F4_Pagina1.Name = "btnTastiFunNewP1R3F4_Pagina1";
            // 
            // btnTastiFunNewP1R1F7_Pagina1
            // 
            this.btnTastiFunNewP1R1F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R1F7_Pagina1.Name = "btnTastiFunNewP1R1F7_Pagina1";
            // 
            // btnTastiFunNewP1R2F6_Pagina1
            // 
            this.btnTastiFunNewP1R2F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F6_Pagina1.Name = "btnTastiFunNewP1R2F6_Pagina1";

            // btnTastiFunNewP1R2F7_Pagina1
            // 
            this.btnTastiFunNewP1R2F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F7_Pagina1.Name = "btnTastiFunNewP1R2F7_Pagina1";
            // 
            // btnTastiFunNewP1R3F5_Pagina1
            // 
            this.btnTastiFunNewP1R3F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F5_Pagina1.Name = "btnTastiFunNewP1R3F5_Pagina1";
            // 
            // btnTastiFunNewP1R3F6_Pagina1
            // 
            this.btnTastiFunNewP1R3F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F6_Pagina1.Name = "btnTastiFunNewP1R3F6_Pagina1";
            // 
            // btnTastiFunNewP1R3F7_Pagina1
            // 
            this.btnTastiFunNewP1R3F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F7_Pagina1.Name = "btnTastiFunNewP1R3F7_Pagina1";
            // 
            // btnTastiFunNewP1R5F7_Pagina1
            // 
            this.btnTastiFunNewP1R5F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R5F7_Pagina1.Name = "btnTastiFunNewP1R5F7_Pagina1";
            // 
            // btnTastiFunNewP1R6F1_Pagina1
            // 
            this.btnTastiFunNewP1R6F1_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F1_Pagina1.Name = "btnTastiFunNewP1R6F1_Pagina1";
            // 
            // btnTastiFunNewP1R6F2_Pagina1
            // 
            this.btnTastiFunNewP1R6F2_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F2_Pagina1.Name = "btnTastiFunNewP1R6F2_Pagina1";
            // 
            // btnTastiFunNewP1R6F3_Pagina1
            // 
            this.btnTastiFunNewP1R6F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F3_Pagina1.Name = "btnTastiFunNewP1R6F3_Pagina1";
            // 
            // btnTastiFunNewP1R6F4_Pagina1
            // 
            this.btnTastiFunNewP1R6F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F4_Pagina1.Name = "btnTastiFunNewP1R6F4_Pagina1";
            // 
            // btnTastiFunNewP1R6F5_Pagina1
            // 
            this.btnTastiFunNewP1R6F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F5_Pagina1.Name = "btnTastiFunNewP1R6F5_Pagina1";
            // 
            // btnTastiFunNewP1R6F6_Pagina1
            // 
            this.btnTastiFunNewP1R6F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F6_Pagina1.Name = "btnTastiFunNewP1R6F6_Pagina1";
            // 
            // btnTastiFunNewP1R6F7_Pagina1
            // 
            this.btnTastiFunNewP1R6F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F7_Pagina1.Name = "btnTastiFunNewP1R6F7_Pagina1";
            // 
            // btnTastiFunNewP1R7F1_Pagina1
            // 
            this.btnTastiFunNewP1R7F1_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F1_Pagina1.Name = "btnTastiFunNewP1R7F1_Pagina1";
            // 
            // btnTastiFunNewP1R7F2_Pagina1
            // 
            this.btnTastiFunNewP1R7F2_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F2_Pagina1.Name = "btnTastiFunNewP1R7F2_Pagina1";
            // 
            // btnTastiFunNewP1R7F3_Pagina1
            // 
            this.btnTastiFunNewP1R7F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F3_Pagina1.Name = "btnTastiFunNewP1R7F3_Pagina1";
            // 
            // btnTastiFunNewP1R7F4_Pagina1
            // 
            this.btnTastiFunNewP1R7F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F4_Pagina1.Name = "btnTastiFunNewP1R7F4_Pagina1";
            // 
            // btnTastiFunNewP1R7F5_Pagina1
            // 
            this.btnTastiFunNewP1R7F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F5_Pagina1.Name = "btnTastiFunNewP1R7F5_Pagina1";
            // 
            // btnTastiFunNewP1R7F6_Pagina1
            // 
            this.btnTastiFunNewP1R7F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F6_Pagina1.Name = "btnTastiFunNewP1R7F6_Pagina1";
            // 
            // btnTastiFunNewP1R7F7_Pagina1
            // 
            this.btnTastiFunNewP1R7F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F7_Pagina1.Name = "btnTastiFunNewP1R7F7_Pagina1";
            // 
            // btnTastiFunP1R4F2_Pagina1
            // 
            this.btnTastiFunP1R4F2_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F2_Pagina1.Name = "btnTastiFunP1R4F2_Pagina1";
            // 
            // btnTastiFunP1R4F3_Pagina1
            // 
            this.btnTastiFunP1R4F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F3_Pagina1.Name = "btnTastiFunP1R4F3_Pagina1";
            // 
            // btnTastiFunP1R4F4_Pagina1
            // 
            this.btnTastiFunP1R4F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F4_Pagina1.Name = "btnTastiFunP1R4F4_Pagina1";
            // 
            // btnTastiFunP1R4F5_Pagina1
            // 
            this.btnTastiFunP1R4F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F5_Pagina1.Name = "btnTastiFunP1R4F5_Pagina1";
            // 
            // btnTastiFunP1R4F6_Pagina1
            // 
            this.btnTastiFunP1R4F6_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F6_Pagina1.Name = "btnTastiFunP1R4F6_Pagina1";
            // 
            // btnTastiFunP1R4F7_Pagina1
            // 
            this.btnTastiFunP1R4F7_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F7_Pagina1.Name = "btnTastiFunP1R4F7_Pagina1";
            // 
            // btnTastiFunP2R1F2_Pagina1
            // 
            this.btnTastiFunP2R1F2_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F2_Pagina1.Name = "btnTastiFunP2R1F2_Pagina1";
            // 
            // btnTastiFunP2R1F3_Pagina1
            // 
            this.btnTastiFunP2R1F3_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F3_Pagina1.Name = "btnTastiFunP2R1F3_Pagina1";
            // 
            // btnTastiFunP2R1F4_Pagina1
            // 
            this.btnTastiFunP2R1F4_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F4_Pagina1.Name = "btnTastiFunP2R1F4_Pagina1";
            // 
            // btnTastiFunP2R1F5_Pagina1
            // 
            this.btnTastiFunP2R1F5_Pagina1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F5_Pagina1.Name = "btnTastiFunP2R1F5_Pagina1";
            // 
            // btnTastiFunP1R1F3_Pagina2
            // 
            this.btnTastiFunP1R1F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F3_Pagina2.Name = "btnTastiFunP1R1F3_Pagina2";
            // 
            // btnTastiFunP1R1F5_Pagina2
            // 
            this.btnTastiFunP1R1F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F5_Pagina2.Name = "btnTastiFunP1R1F5_Pagina2";
            // 
            // btnTastiFunP1R1F6_Pagina2
            // 
            this.btnTastiFunP1R1F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F6_Pagina2.Name = "btnTastiFunP1R1F6_Pagina2";
            // 
            // btnTastiFunP1R1F7_Pagina2
            // 
            this.btnTastiFunP1R1F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F7_Pagina2.Name = "btnTastiFunP1R1F7_Pagina2";
            // 
            // btnTastiFunP1R1F8_Pagina2
            // 
            this.btnTastiFunP1R1F8_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F8_Pagina2.Name = "btnTastiFunP1R1F8_Pagina2";
            // 
            // btnTastiFunP1R1F9_Pagina2
            // 
            this.btnTastiFunP1R1F9_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F9_Pagina2.Name = "btnTastiFunP1R1F9_Pagina2";
            // 
            // btnTastiFunP1R2F2_Pagina2
            // 
            this.btnTastiFunP1R2F2_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F2_Pagina2.Name = "btnTastiFunP1R2F2_Pagina2";
            // 
            // btnTastiFunP1R2F3_Pagina2
            // 
            this.btnTastiFunP1R2F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F3_Pagina2.Name = "btnTastiFunP1R2F3_Pagina2";
            // 
            // btnTastiFunP1R2F4_Pagina2
            // 
            this.btnTastiFunP1R2F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F4_Pagina2.Name = "btnTastiFunP1R2F4_Pagina2";
            // 
            // btnTastiFunP1R2F5_Pagina2
            // 
            this.btnTastiFunP1R2F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F5_Pagina2.Name = "btnTastiFunP1R2F5_Pagina2";
            // 
            // btnTastiFunP1R2F6_Pagina2
            // 
            this.btnTastiFunP1R2F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F6_Pagina2.Name = "btnTastiFunP1R2F6_Pagina2";
            // 
            // btnTastiFunP1R2F8_Pagina2
            // 
            this.btnTastiFunP1R2F8_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F8_Pagina2.Name = "btnTastiFunP1R2F8_Pagina2";
            // 
            // btnTastiFunP1R2F9_Pagina2
            // 
            this.btnTastiFunP1R2F9_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F9_Pagina2.Name = "btnTastiFunP1R2F9_Pagina2";
            // 
            // btnTastiFunP1R3F2_Pagina2
            // 
            this.btnTastiFunP1R3F2_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F2_Pagina2.Name = "btnTastiFunP1R3F2_Pagina2";
            // 
            // btnTastiFunP1R3F3_Pagina2
            // 
            this.btnTastiFunP1R3F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F3_Pagina2.Name = "btnTastiFunP1R3F3_Pagina2";
            // 
            // btnTastiFunP1R3F4_Pagina2
            // 
            this.btnTastiFunP1R3F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F4_Pagina2.Name = "btnTastiFunP1R3F4_Pagina2";
            // 
            // btnTastiFunP1R3F5_Pagina2
            // 
            this.btnTastiFunP1R3F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F5_Pagina2.Name = "btnTastiFunP1R3F5_Pagina2";
            // 
            // btnTastiFunNewP1R3F4_Pagina2
            // 
            this.btnTastiFunNewP1R3F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F4_Pagina2.Name = "btnTastiFunNewP1R3F4_Pagina2";
            // 
            // btnTastiFunNewP1R1F7_Pagina2
            // 
            this.btnTastiFunNewP1R1F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R1F7_Pagina2.Name = "btnTastiFunNewP1R1F7_Pagina2";
            // 
            // btnTastiFunNewP1R2F6_Pagina2
            // 
            this.btnTastiFunNewP1R2F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F6_Pagina2.Name = "btnTastiFunNewP1R2F6_Pagina2";
            // 
            // btnTastiFunNewP1R2F7_Pagina2
            // 
            this.btnTastiFunNewP1R2F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F7_Pagina2.Name = "btnTastiFunNewP1R2F7_Pagina2";
            // 
            // btnTastiFunNewP1R3F5_Pagina2
            // 
            this.btnTastiFunNewP1R3F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F5_Pagina2.Name = "btnTastiFunNewP1R3F5_Pagina2";
            // 
            // btnTastiFunNewP1R3F6_Pagina2
            // 
            this.btnTastiFunNewP1R3F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F6_Pagina2.Name = "btnTastiFunNewP1R3F6_Pagina2";
            // 
            // btnTastiFunNewP1R3F7_Pagina2
            // 
            this.btnTastiFunNewP1R3F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F7_Pagina2.Name = "btnTastiFunNewP1R3F7_Pagina2";
            // 
            // btnTastiFunNewP1R5F7_Pagina2
            // 
            this.btnTastiFunNewP1R5F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R5F7_Pagina2.Name = "btnTastiFunNewP1R5F7_Pagina2";
            // 
            // btnTastiFunNewP1R6F1_Pagina2
            // 
            this.btnTastiFunNewP1R6F1_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F1_Pagina2.Name = "btnTastiFunNewP1R6F1_Pagina2";
            // 
            // btnTastiFunNewP1R6F2_Pagina2
            // 
            this.btnTastiFunNewP1R6F2_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F2_Pagina2.Name = "btnTastiFunNewP1R6F2_Pagina2";
            // 
            // btnTastiFunNewP1R6F3_Pagina2
            // 
            this.btnTastiFunNewP1R6F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F3_Pagina2.Name = "btnTastiFunNewP1R6F3_Pagina2";
            // 
            // btnTastiFunNewP1R6F4_Pagina2
            // 
            this.btnTastiFunNewP1R6F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F4_Pagina2.Name = "btnTastiFunNewP1R6F4_Pagina2";
            // 
            // btnTastiFunNewP1R6F5_Pagina2
            // 
            this.btnTastiFunNewP1R6F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F5_Pagina2.Name = "btnTastiFunNewP1R6F5_Pagina2";
            // 
            // btnTastiFunNewP1R6F6_Pagina2
            // 
            this.btnTastiFunNewP1R6F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F6_Pagina2.Name = "btnTastiFunNewP1R6F6_Pagina2";
            // 
            // btnTastiFunNewP1R6F7_Pagina2
            // 
            this.btnTastiFunNewP1R6F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F7_Pagina2.Name = "btnTastiFunNewP1R6F7_Pagina2";
            // 
            // btnTastiFunNewP1R7F1_Pagina2
            // 
            this.btnTastiFunNewP1R7F1_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F1_Pagina2.Name = "btnTastiFunNewP1R7F1_Pagina2";
            // 
            // btnTastiFunNewP1R7F2_Pagina2
            // 
            this.btnTastiFunNewP1R7F2_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F2_Pagina2.Name = "btnTastiFunNewP1R7F2_Pagina2";
            // 
            // btnTastiFunNewP1R7F3_Pagina2
            // 
            this.btnTastiFunNewP1R7F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F3_Pagina2.Name = "btnTastiFunNewP1R7F3_Pagina2";
            // 
            // btnTastiFunNewP1R7F4_Pagina2
            // 
            this.btnTastiFunNewP1R7F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F4_Pagina2.Name = "btnTastiFunNewP1R7F4_Pagina2";
            // 
            // btnTastiFunNewP1R7F5_Pagina2
            // 
            this.btnTastiFunNewP1R7F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F5_Pagina2.Name = "btnTastiFunNewP1R7F5_Pagina2";
            // 
            // btnTastiFunNewP1R7F6_Pagina2
            // 
            this.btnTastiFunNewP1R7F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F6_Pagina2.Name = "btnTastiFunNewP1R7F6_Pagina2";
            // 
            // btnTastiFunNewP1R7F7_Pagina2
            // 
            this.btnTastiFunNewP1R7F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F7_Pagina2.Name = "btnTastiFunNewP1R7F7_Pagina2";
            // 
            // btnTastiFunP1R4F2_Pagina2
            // 
            this.btnTastiFunP1R4F2_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F2_Pagina2.Name = "btnTastiFunP1R4F2_Pagina2";
            // 
            // btnTastiFunP1R4F3_Pagina2
            // 
            this.btnTastiFunP1R4F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F3_Pagina2.Name = "btnTastiFunP1R4F3_Pagina2";
            // 
            // btnTastiFunP1R4F4_Pagina2
            // 
            this.btnTastiFunP1R4F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F4_Pagina2.Name = "btnTastiFunP1R4F4_Pagina2";
            // 
            // btnTastiFunP1R4F5_Pagina2
            // 
            this.btnTastiFunP1R4F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F5_Pagina2.Name = "btnTastiFunP1R4F5_Pagina2";
            // 
            // btnTastiFunP1R4F6_Pagina2
            // 
            this.btnTastiFunP1R4F6_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F6_Pagina2.Name = "btnTastiFunP1R4F6_Pagina2";
            // 
            // btnTastiFunP1R4F7_Pagina2
            // 
            this.btnTastiFunP1R4F7_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F7_Pagina2.Name = "btnTastiFunP1R4F7_Pagina2";
            // 
            // btnTastiFunP2R1F2_Pagina2
            // 
            this.btnTastiFunP2R1F2_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F2_Pagina2.Name = "btnTastiFunP2R1F2_Pagina2";
            // 
            // btnTastiFunP2R1F3_Pagina2
            // 
            this.btnTastiFunP2R1F3_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F3_Pagina2.Name = "btnTastiFunP2R1F3_Pagina2";
            // 
            // btnTastiFunP2R1F4_Pagina2
            // 
            this.btnTastiFunP2R1F4_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F4_Pagina2.Name = "btnTastiFunP2R1F4_Pagina2";
            // 
            // btnTastiFunP2R1F5_Pagina2
            // 
            this.btnTastiFunP2R1F5_Pagina2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F5_Pagina2.Name = "btnTastiFunP2R1F5_Pagina2";
            // 
            // btnTastiFunP1R1F3_Pagina3
            // 
            this.btnTastiFunP1R1F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F3_Pagina3.Name = "btnTastiFunP1R1F3_Pagina3";
            // 
            // btnTastiFunP1R1F5_Pagina3
            // 
            this.btnTastiFunP1R1F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F5_Pagina3.Name = "btnTastiFunP1R1F5_Pagina3";
            // 
            // btnTastiFunP1R1F6_Pagina3
            // 
            this.btnTastiFunP1R1F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F6_Pagina3.Name = "btnTastiFunP1R1F6_Pagina3";
            // 
            // btnTastiFunP1R1F7_Pagina3
            // 
            this.btnTastiFunP1R1F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F7_Pagina3.Name = "btnTastiFunP1R1F7_Pagina3";
            // 
            // btnTastiFunP1R1F8_Pagina3
            // 
            this.btnTastiFunP1R1F8_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F8_Pagina3.Name = "btnTastiFunP1R1F8_Pagina3";
            // 
            // btnTastiFunP1R1F9_Pagina3
            // 
            this.btnTastiFunP1R1F9_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F9_Pagina3.Name = "btnTastiFunP1R1F9_Pagina3";
            // 
            // btnTastiFunP1R2F2_Pagina3
            // 
            this.btnTastiFunP1R2F2_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F2_Pagina3.Name = "btnTastiFunP1R2F2_Pagina3";
            // 
            // btnTastiFunP1R2F3_Pagina3
            // 
            this.btnTastiFunP1R2F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F3_Pagina3.Name = "btnTastiFunP1R2F3_Pagina3";
            // 
            // btnTastiFunP1R2F4_Pagina3
            // 
            this.btnTastiFunP1R2F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F4_Pagina3.Name = "btnTastiFunP1R2F4_Pagina3";
            // 
            // btnTastiFunP1R2F5_Pagina3
            // 
            this.btnTastiFunP1R2F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F5_Pagina3.Name = "btnTastiFunP1R2F5_Pagina3";
            // 
            // btnTastiFunP1R2F6_Pagina3
            // 
            this.btnTastiFunP1R2F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F6_Pagina3.Name = "btnTastiFunP1R2F6_Pagina3";
            // 
            // btnTastiFunP1R2F8_Pagina3
            // 
            this.btnTastiFunP1R2F8_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F8_Pagina3.Name = "btnTastiFunP1R2F8_Pagina3";
            // 
            // btnTastiFunP1R2F9_Pagina3
            // 
            this.btnTastiFunP1R2F9_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F9_Pagina3.Name = "btnTastiFunP1R2F9_Pagina3";
            // 
            // btnTastiFunP1R3F2_Pagina3
            // 
            this.btnTastiFunP1R3F2_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F2_Pagina3.Name = "btnTastiFunP1R3F2_Pagina3";
            // 
            // btnTastiFunP1R3F3_Pagina3
            // 
            this.btnTastiFunP1R3F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F3_Pagina3.Name = "btnTastiFunP1R3F3_Pagina3";
            // 
            // btnTastiFunP1R3F4_Pagina3
            // 
            this.btnTastiFunP1R3F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F4_Pagina3.Name = "btnTastiFunP1R3F4_Pagina3";
            // 
            // btnTastiFunP1R3F5_Pagina3
            // 
            this.btnTastiFunP1R3F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F5_Pagina3.Name = "btnTastiFunP1R3F5_Pagina3";
            // 
            // btnTastiFunNewP1R3F4_Pagina3
            // 
            this.btnTastiFunNewP1R3F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F4_Pagina3.Name = "btnTastiFunNewP1R3F4_Pagina3";
            // 
            // btnTastiFunNewP1R1F7_Pagina3
            // 
            this.btnTastiFunNewP1R1F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R1F7_Pagina3.Name = "btnTastiFunNewP1R1F7_Pagina3";
            // 
            // btnTastiFunNewP1R2F6_Pagina3
            // 
            this.btnTastiFunNewP1R2F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F6_Pagina3.Name = "btnTastiFunNewP1R2F6_Pagina3";
            // 
            // btnTastiFunNewP1R2F7_Pagina3
            // 
            this.btnTastiFunNewP1R2F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F7_Pagina3.Name = "btnTastiFunNewP1R2F7_Pagina3";
            // 
            // btnTastiFunNewP1R3F5_Pagina3
            // 
            this.btnTastiFunNewP1R3F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F5_Pagina3.Name = "btnTastiFunNewP1R3F5_Pagina3";
            // 
            // btnTastiFunNewP1R3F6_Pagina3
            // 
            this.btnTastiFunNewP1R3F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F6_Pagina3.Name = "btnTastiFunNewP1R3F6_Pagina3";
            // 
            // btnTastiFunNewP1R3F7_Pagina3
            // 
            this.btnTastiFunNewP1R3F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F7_Pagina3.Name = "btnTastiFunNewP1R3F7_Pagina3";
            // 
            // btnTastiFunNewP1R5F7_Pagina3
            // 
            this.btnTastiFunNewP1R5F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R5F7_Pagina3.Name = "btnTastiFunNewP1R5F7_Pagina3";
            // 
            // btnTastiFunNewP1R6F1_Pagina3
            // 
            this.btnTastiFunNewP1R6F1_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F1_Pagina3.Name = "btnTastiFunNewP1R6F1_Pagina3";
            // 
            // btnTastiFunNewP1R6F2_Pagina3
            // 
            this.btnTastiFunNewP1R6F2_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F2_Pagina3.Name = "btnTastiFunNewP1R6F2_Pagina3";
            // 
            // btnTastiFunNewP1R6F3_Pagina3
            // 
            this.btnTastiFunNewP1R6F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F3_Pagina3.Name = "btnTastiFunNewP1R6F3_Pagina3";
            // 
            // btnTastiFunNewP1R6F4_Pagina3
            // 
            this.btnTastiFunNewP1R6F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F4_Pagina3.Name = "btnTastiFunNewP1R6F4_Pagina3";
            // 
            // btnTastiFunNewP1R6F5_Pagina3
            // 
            this.btnTastiFunNewP1R6F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F5_Pagina3.Name = "btnTastiFunNewP1R6F5_Pagina3";
            // 
            // btnTastiFunNewP1R6F6_Pagina3
            // 
            this.btnTastiFunNewP1R6F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F6_Pagina3.Name = "btnTastiFunNewP1R6F6_Pagina3";
            // 
            // btnTastiFunNewP1R6F7_Pagina3
            // 
            this.btnTastiFunNewP1R6F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F7_Pagina3.Name = "btnTastiFunNewP1R6F7_Pagina3";
            // 
            // btnTastiFunNewP1R7F1_Pagina3
            // 
            this.btnTastiFunNewP1R7F1_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F1_Pagina3.Name = "btnTastiFunNewP1R7F1_Pagina3";
            // 
            // btnTastiFunNewP1R7F2_Pagina3
            // 
            this.btnTastiFunNewP1R7F2_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F2_Pagina3.Name = "btnTastiFunNewP1R7F2_Pagina3";
            // 
            // btnTastiFunNewP1R7F3_Pagina3
            // 
            this.btnTastiFunNewP1R7F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F3_Pagina3.Name = "btnTastiFunNewP1R7F3_Pagina3";
            // 
            // btnTastiFunNewP1R7F4_Pagina3
            // 
            this.btnTastiFunNewP1R7F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F4_Pagina3.Name = "btnTastiFunNewP1R7F4_Pagina3";
            // 
            // btnTastiFunNewP1R7F5_Pagina3
            // 
            this.btnTastiFunNewP1R7F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F5_Pagina3.Name = "btnTastiFunNewP1R7F5_Pagina3";
            // 
            // btnTastiFunNewP1R7F6_Pagina3
            // 
            this.btnTastiFunNewP1R7F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F6_Pagina3.Name = "btnTastiFunNewP1R7F6_Pagina3";
            // 
            // btnTastiFunNewP1R7F7_Pagina3
            // 
            this.btnTastiFunNewP1R7F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F7_Pagina3.Name = "btnTastiFunNewP1R7F7_Pagina3";
            // 
            // btnTastiFunP1R4F2_Pagina3
            // 
            this.btnTastiFunP1R4F2_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F2_Pagina3.Name = "btnTastiFunP1R4F2_Pagina3";
            // 
            // btnTastiFunP1R4F3_Pagina3
            // 
            this.btnTastiFunP1R4F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F3_Pagina3.Name = "btnTastiFunP1R4F3_Pagina3";
            // 
            // btnTastiFunP1R4F4_Pagina3
            // 
            this.btnTastiFunP1R4F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F4_Pagina3.Name = "btnTastiFunP1R4F4_Pagina3";
            // 
            // btnTastiFunP1R4F5_Pagina3
            // 
            this.btnTastiFunP1R4F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F5_Pagina3.Name = "btnTastiFunP1R4F5_Pagina3";
            // 
            // btnTastiFunP1R4F6_Pagina3
            // 
            this.btnTastiFunP1R4F6_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F6_Pagina3.Name = "btnTastiFunP1R4F6_Pagina3";
            // 
            // btnTastiFunP1R4F7_Pagina3
            // 
            this.btnTastiFunP1R4F7_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F7_Pagina3.Name = "btnTastiFunP1R4F7_Pagina3";
            // 
            // btnTastiFunP2R1F2_Pagina3
            // 
            this.btnTastiFunP2R1F2_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F2_Pagina3.Name = "btnTastiFunP2R1F2_Pagina3";
            // 
            // btnTastiFunP2R1F3_Pagina3
            // 
            this.btnTastiFunP2R1F3_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F3_Pagina3.Name = "btnTastiFunP2R1F3_Pagina3";
            // 
            // btnTastiFunP2R1F4_Pagina3
            // 
            this.btnTastiFunP2R1F4_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F4_Pagina3.Name = "btnTastiFunP2R1F4_Pagina3";
            // 
            // btnTastiFunP2R1F5_Pagina3
            // 
            this.btnTastiFunP2R1F5_Pagina3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F5_Pagina3.Name = "btnTastiFunP2R1F5_Pagina3";
            // 
            // btnTastiFunP1R1F3_Pagina4
            // 
            this.btnTastiFunP1R1F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F3_Pagina4.Name = "btnTastiFunP1R1F3_Pagina4";
            // 
            // btnTastiFunP1R1F5_Pagina4
            // 
            this.btnTastiFunP1R1F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F5_Pagina4.Name = "btnTastiFunP1R1F5_Pagina4";
            // 
            // btnTastiFunP1R1F6_Pagina4
            // 
            this.btnTastiFunP1R1F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F6_Pagina4.Name = "btnTastiFunP1R1F6_Pagina4";
            // 
            // btnTastiFunP1R1F7_Pagina4
            // 
            this.btnTastiFunP1R1F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F7_Pagina4.Name = "btnTastiFunP1R1F7_Pagina4";
            // 
            // btnTastiFunP1R1F8_Pagina4
            // 
            this.btnTastiFunP1R1F8_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F8_Pagina4.Name = "btnTastiFunP1R1F8_Pagina4";
            // 
            // btnTastiFunP1R1F9_Pagina4
            // 
            this.btnTastiFunP1R1F9_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F9_Pagina4.Name = "btnTastiFunP1R1F9_Pagina4";
            // 
            // btnTastiFunP1R2F2_Pagina4
            // 
            this.btnTastiFunP1R2F2_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F2_Pagina4.Name = "btnTastiFunP1R2F2_Pagina4";
            // 
            // btnTastiFunP1R2F3_Pagina4
            // 
            this.btnTastiFunP1R2F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F3_Pagina4.Name = "btnTastiFunP1R2F3_Pagina4";
            // 
            // btnTastiFunP1R2F4_Pagina4
            // 
            this.btnTastiFunP1R2F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F4_Pagina4.Name = "btnTastiFunP1R2F4_Pagina4";
            // 
            // btnTastiFunP1R2F5_Pagina4
            // 
            this.btnTastiFunP1R2F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F5_Pagina4.Name = "btnTastiFunP1R2F5_Pagina4";
            // 
            // btnTastiFunP1R2F6_Pagina4
            // 
            this.btnTastiFunP1R2F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F6_Pagina4.Name = "btnTastiFunP1R2F6_Pagina4";
            // 
            // btnTastiFunP1R2F8_Pagina4
            // 
            this.btnTastiFunP1R2F8_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F8_Pagina4.Name = "btnTastiFunP1R2F8_Pagina4";
            // 
            // btnTastiFunP1R2F9_Pagina4
            // 
            this.btnTastiFunP1R2F9_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F9_Pagina4.Name = "btnTastiFunP1R2F9_Pagina4";
            // 
            // btnTastiFunP1R3F2_Pagina4
            // 
            this.btnTastiFunP1R3F2_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F2_Pagina4.Name = "btnTastiFunP1R3F2_Pagina4";
            // 
            // btnTastiFunP1R3F3_Pagina4
            // 
            this.btnTastiFunP1R3F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F3_Pagina4.Name = "btnTastiFunP1R3F3_Pagina4";
            // 
            // btnTastiFunP1R3F4_Pagina4
            // 
            this.btnTastiFunP1R3F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F4_Pagina4.Name = "btnTastiFunP1R3F4_Pagina4";
            // 
            // btnTastiFunP1R3F5_Pagina4
            // 
            this.btnTastiFunP1R3F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F5_Pagina4.Name = "btnTastiFunP1R3F5_Pagina4";
            // 
            // btnTastiFunNewP1R3F4_Pagina4
            // 
            this.btnTastiFunNewP1R3F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F4_Pagina4.Name = "btnTastiFunNewP1R3F4_Pagina4";
            // 
            // btnTastiFunNewP1R1F7_Pagina4
            // 
            this.btnTastiFunNewP1R1F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R1F7_Pagina4.Name = "btnTastiFunNewP1R1F7_Pagina4";
            // 
            // btnTastiFunNewP1R2F6_Pagina4
            // 
            this.btnTastiFunNewP1R2F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F6_Pagina4.Name = "btnTastiFunNewP1R2F6_Pagina4";
            // 
            // btnTastiFunNewP1R2F7_Pagina4
            // 
            this.btnTastiFunNewP1R2F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F7_Pagina4.Name = "btnTastiFunNewP1R2F7_Pagina4";
            // 
            // btnTastiFunNewP1R3F5_Pagina4
            // 
            this.btnTastiFunNewP1R3F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F5_Pagina4.Name = "btnTastiFunNewP1R3F5_Pagina4";
            // 
            // btnTastiFunNewP1R3F6_Pagina4
            // 
            this.btnTastiFunNewP1R3F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F6_Pagina4.Name = "btnTastiFunNewP1R3F6_Pagina4";
            // 
            // btnTastiFunNewP1R3F7_Pagina4
            // 
            this.btnTastiFunNewP1R3F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F7_Pagina4.Name = "btnTastiFunNewP1R3F7_Pagina4";
            // 
            // btnTastiFunNewP1R5F7_Pagina4
            // 
            this.btnTastiFunNewP1R5F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R5F7_Pagina4.Name = "btnTastiFunNewP1R5F7_Pagina4";
            // 
            // btnTastiFunNewP1R6F1_Pagina4
            // 
            this.btnTastiFunNewP1R6F1_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F1_Pagina4.Name = "btnTastiFunNewP1R6F1_Pagina4";
            // 
            // btnTastiFunNewP1R6F2_Pagina4
            // 
            this.btnTastiFunNewP1R6F2_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F2_Pagina4.Name = "btnTastiFunNewP1R6F2_Pagina4";
            // 
            // btnTastiFunNewP1R6F3_Pagina4
            // 
            this.btnTastiFunNewP1R6F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F3_Pagina4.Name = "btnTastiFunNewP1R6F3_Pagina4";
            // 
            // btnTastiFunNewP1R6F4_Pagina4
            // 
            this.btnTastiFunNewP1R6F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F4_Pagina4.Name = "btnTastiFunNewP1R6F4_Pagina4";
            // 
            // btnTastiFunNewP1R6F5_Pagina4
            // 
            this.btnTastiFunNewP1R6F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F5_Pagina4.Name = "btnTastiFunNewP1R6F5_Pagina4";
            // 
            // btnTastiFunNewP1R6F6_Pagina4
            // 
            this.btnTastiFunNewP1R6F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F6_Pagina4.Name = "btnTastiFunNewP1R6F6_Pagina4";
            // 
            // btnTastiFunNewP1R6F7_Pagina4
            // 
            this.btnTastiFunNewP1R6F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F7_Pagina4.Name = "btnTastiFunNewP1R6F7_Pagina4";
            // 
            // btnTastiFunNewP1R7F1_Pagina4
            // 
            this.btnTastiFunNewP1R7F1_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F1_Pagina4.Name = "btnTastiFunNewP1R7F1_Pagina4";
            // 
            // btnTastiFunNewP1R7F2_Pagina4
            // 
            this.btnTastiFunNewP1R7F2_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F2_Pagina4.Name = "btnTastiFunNewP1R7F2_Pagina4";
            // 
            // btnTastiFunNewP1R7F3_Pagina4
            // 
            this.btnTastiFunNewP1R7F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F3_Pagina4.Name = "btnTastiFunNewP1R7F3_Pagina4";
            // 
            // btnTastiFunNewP1R7F4_Pagina4
            // 
            this.btnTastiFunNewP1R7F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F4_Pagina4.Name = "btnTastiFunNewP1R7F4_Pagina4";
            // 
            // btnTastiFunNewP1R7F5_Pagina4
            // 
            this.btnTastiFunNewP1R7F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F5_Pagina4.Name = "btnTastiFunNewP1R7F5_Pagina4";
            // 
            // btnTastiFunNewP1R7F6_Pagina4
            // 
            this.btnTastiFunNewP1R7F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F6_Pagina4.Name = "btnTastiFunNewP1R7F6_Pagina4";
            // 
            // btnTastiFunNewP1R7F7_Pagina4
            // 
            this.btnTastiFunNewP1R7F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R7F7_Pagina4.Name = "btnTastiFunNewP1R7F7_Pagina4";
            // 
            // btnTastiFunP1R4F2_Pagina4
            // 
            this.btnTastiFunP1R4F2_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F2_Pagina4.Name = "btnTastiFunP1R4F2_Pagina4";
            // 
            // btnTastiFunP1R4F3_Pagina4
            // 
            this.btnTastiFunP1R4F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F3_Pagina4.Name = "btnTastiFunP1R4F3_Pagina4";
            // 
            // btnTastiFunP1R4F4_Pagina4
            // 
            this.btnTastiFunP1R4F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F4_Pagina4.Name = "btnTastiFunP1R4F4_Pagina4";
            // 
            // btnTastiFunP1R4F5_Pagina4
            // 
            this.btnTastiFunP1R4F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F5_Pagina4.Name = "btnTastiFunP1R4F5_Pagina4";
            // 
            // btnTastiFunP1R4F6_Pagina4
            // 
            this.btnTastiFunP1R4F6_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F6_Pagina4.Name = "btnTastiFunP1R4F6_Pagina4";
            // 
            // btnTastiFunP1R4F7_Pagina4
            // 
            this.btnTastiFunP1R4F7_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R4F7_Pagina4.Name = "btnTastiFunP1R4F7_Pagina4";
            // 
            // btnTastiFunP2R1F2_Pagina4
            // 
            this.btnTastiFunP2R1F2_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F2_Pagina4.Name = "btnTastiFunP2R1F2_Pagina4";
            // 
            // btnTastiFunP2R1F3_Pagina4
            // 
            this.btnTastiFunP2R1F3_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F3_Pagina4.Name = "btnTastiFunP2R1F3_Pagina4";
            // 
            // btnTastiFunP2R1F4_Pagina4
            // 
            this.btnTastiFunP2R1F4_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F4_Pagina4.Name = "btnTastiFunP2R1F4_Pagina4";
            // 
            // btnTastiFunP2R1F5_Pagina4
            // 
            this.btnTastiFunP2R1F5_Pagina4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP2R1F5_Pagina4.Name = "btnTastiFunP2R1F5_Pagina4";
            // 
            // btnTastiFunP1R1F3_Pagina5
            // 
            this.btnTastiFunP1R1F3_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F3_Pagina5.Name = "btnTastiFunP1R1F3_Pagina5";
            // 
            // btnTastiFunP1R1F5_Pagina5
            // 
            this.btnTastiFunP1R1F5_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F5_Pagina5.Name = "btnTastiFunP1R1F5_Pagina5";
            // 
            // btnTastiFunP1R1F6_Pagina5
            // 
            this.btnTastiFunP1R1F6_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F6_Pagina5.Name = "btnTastiFunP1R1F6_Pagina5";
            // 
            // btnTastiFunP1R1F7_Pagina5
            // 
            this.btnTastiFunP1R1F7_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F7_Pagina5.Name = "btnTastiFunP1R1F7_Pagina5";
            // 
            // btnTastiFunP1R1F8_Pagina5
            // 
            this.btnTastiFunP1R1F8_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F8_Pagina5.Name = "btnTastiFunP1R1F8_Pagina5";
            // 
            // btnTastiFunP1R1F9_Pagina5
            // 
            this.btnTastiFunP1R1F9_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R1F9_Pagina5.Name = "btnTastiFunP1R1F9_Pagina5";
            // 
            // btnTastiFunP1R2F2_Pagina5
            // 
            this.btnTastiFunP1R2F2_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F2_Pagina5.Name = "btnTastiFunP1R2F2_Pagina5";
            // 
            // btnTastiFunP1R2F3_Pagina5
            // 
            this.btnTastiFunP1R2F3_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F3_Pagina5.Name = "btnTastiFunP1R2F3_Pagina5";
            // 
            // btnTastiFunP1R2F4_Pagina5
            // 
            this.btnTastiFunP1R2F4_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F4_Pagina5.Name = "btnTastiFunP1R2F4_Pagina5";
            // 
            // btnTastiFunP1R2F5_Pagina5
            // 
            this.btnTastiFunP1R2F5_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F5_Pagina5.Name = "btnTastiFunP1R2F5_Pagina5";
            // 
            // btnTastiFunP1R2F6_Pagina5
            // 
            this.btnTastiFunP1R2F6_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F6_Pagina5.Name = "btnTastiFunP1R2F6_Pagina5";
            // 
            // btnTastiFunP1R2F8_Pagina5
            // 
            this.btnTastiFunP1R2F8_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F8_Pagina5.Name = "btnTastiFunP1R2F8_Pagina5";
            // 
            // btnTastiFunP1R2F9_Pagina5
            // 
            this.btnTastiFunP1R2F9_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R2F9_Pagina5.Name = "btnTastiFunP1R2F9_Pagina5";
            // 
            // btnTastiFunP1R3F2_Pagina5
            // 
            this.btnTastiFunP1R3F2_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F2_Pagina5.Name = "btnTastiFunP1R3F2_Pagina5";
            // 
            // btnTastiFunP1R3F3_Pagina5
            // 
            this.btnTastiFunP1R3F3_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F3_Pagina5.Name = "btnTastiFunP1R3F3_Pagina5";
            // 
            // btnTastiFunP1R3F4_Pagina5
            // 
            this.btnTastiFunP1R3F4_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F4_Pagina5.Name = "btnTastiFunP1R3F4_Pagina5";
            // 
            // btnTastiFunP1R3F5_Pagina5
            // 
            this.btnTastiFunP1R3F5_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunP1R3F5_Pagina5.Name = "btnTastiFunP1R3F5_Pagina5";
            // 
            // btnTastiFunNewP1R3F4_Pagina5
            // 
            this.btnTastiFunNewP1R3F4_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F4_Pagina5.Name = "btnTastiFunNewP1R3F4_Pagina5";
            // 
            // btnTastiFunNewP1R1F7_Pagina5
            // 
            this.btnTastiFunNewP1R1F7_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R1F7_Pagina5.Name = "btnTastiFunNewP1R1F7_Pagina5";
            // 
            // btnTastiFunNewP1R2F6_Pagina5
            // 
            this.btnTastiFunNewP1R2F6_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F6_Pagina5.Name = "btnTastiFunNewP1R2F6_Pagina5";
            // 
            // btnTastiFunNewP1R2F7_Pagina5
            // 
            this.btnTastiFunNewP1R2F7_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R2F7_Pagina5.Name = "btnTastiFunNewP1R2F7_Pagina5";
            // 
            // btnTastiFunNewP1R3F5_Pagina5
            // 
            this.btnTastiFunNewP1R3F5_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F5_Pagina5.Name = "btnTastiFunNewP1R3F5_Pagina5";
            // 
            // btnTastiFunNewP1R3F6_Pagina5
            // 
            this.btnTastiFunNewP1R3F6_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F6_Pagina5.Name = "btnTastiFunNewP1R3F6_Pagina5";
            // 
            // btnTastiFunNewP1R3F7_Pagina5
            // 
            this.btnTastiFunNewP1R3F7_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R3F7_Pagina5.Name = "btnTastiFunNewP1R3F7_Pagina5";
            // 
            // btnTastiFunNewP1R5F7_Pagina5
            // 
            this.btnTastiFunNewP1R5F7_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R5F7_Pagina5.Name = "btnTastiFunNewP1R5F7_Pagina5";
            // 
            // btnTastiFunNewP1R6F1_Pagina5
            // 
            this.btnTastiFunNewP1R6F1_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F1_Pagina5.Name = "btnTastiFunNewP1R6F1_Pagina5";
            // 
            // btnTastiFunNewP1R6F2_Pagina5
            // 
            this.btnTastiFunNewP1R6F2_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F2_Pagina5.Name = "btnTastiFunNewP1R6F2_Pagina5";
            // 
            // btnTastiFunNewP1R6F3_Pagina5
            // 
            this.btnTastiFunNewP1R6F3_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F3_Pagina5.Name = "btnTastiFunNewP1R6F3_Pagina5";
            // 
            // btnTastiFunNewP1R6F4_Pagina5
            // 
            this.btnTastiFunNewP1R6F4_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F4_Pagina5.Name = "btnTastiFunNewP1R6F4_Pagina5";
            // 
            // btnTastiFunNewP1R6F5_Pagina5
            // 
            this.btnTastiFunNewP1R6F5_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F5_Pagina5.Name = "btnTastiFunNewP1R6F5_Pagina5";
            // 
            // btnTastiFunNewP1R6F6_Pagina5
            // 
            this.btnTastiFunNewP1R6F6_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F6_Pagina5.Name = "btnTastiFunNewP1R6F6_Pagina5";
            // 
            // btnTastiFunNewP1R6F7_Pagina5
            // 
            this.btnTastiFunNewP1R6F7_Pagina5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnTastiFunNewP1R6F7_Pagina5.Name = "btnTastiFunNewP1R6F7_Pagina5";
        }
    }
}
