/*
 * Declares a fold-change class whose only method, peptideFC, is empty.
 */
using System.Windows.Forms;

namespace phosTool {
    public class fn_foldchange {

        public void peptideFC() {
        }
    }
}
