/*
 * One SNP: its name, base position, two letters, and a copy of the name broken over lines for
 * vertical display.
 */
namespace WindowsFormsApplication1
{
    class SNPData
    {
        public string sName { get; set; }
        public int iPosition  { get; set; }
        public char c0Letter { get; set; }
        public char c1Letter  { get; set; }
        public string sVertName { get; set; }

        /// <summary>
        /// Placeholder values only. iPosition stays 0 and sVertName stays null.
        /// </summary>
        public SNPData() {
            sName = "test";
            c0Letter = 'X';
            c1Letter = 'Y';
        }

        public SNPData(string name, int position, char letter0, char letter1) {
            sName = name;
            iPosition = position;
            c0Letter = letter0;
            c1Letter = letter1;
            sVertName = "";
            // Puts a newline after every character, so "ab1" becomes "a\nb\n1\n" and prints as one
            // character per line.
            for (int i = 0; i < sName.Length; i++) {
                sVertName += sName[i] + "\n";
            }
        }
    }
}
