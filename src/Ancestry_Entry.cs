/*
 * Plain record that pairs a SNP's name and data with two ancestry names and their two integer
 * indexes.
 */
namespace WindowsFormsApplication1
{
    class Ancestry_Entry
    {
        public string SNPName;
        public SNPData SNPEntry;
        public string ancestry_name1;
        public string ancestry_name2;
        public int ancestry_index1;
        public int ancestry_index2;

        public Ancestry_Entry() { }
    }

}
