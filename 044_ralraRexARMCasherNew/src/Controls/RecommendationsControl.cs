/*
 * Shows recommendations in one table editor; callers refresh it by passing a new sequence to
 * Update.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Interfaces;

namespace ralraRex.ARMCasherNew.Controls {
    public partial class RecommendationsControl : UserControl {
        public RecommendationsControl() {
            this.InitializeComponent();

            // Runs after InitializeComponent, which creates the table.
            this.armTableRecommendations.EnableColoring();
            this.armTableRecommendations.DataGridView.BorderStyle = BorderStyle.Fixed3D;
        }

        public void Update(IEnumerable<IRecommendation> recomendations) {
            this.armTableRecommendations.DataSource = recomendations;
        }
    }
}
