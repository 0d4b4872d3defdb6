/*
 * Read-only window that shows a grid built from the caller's column definitions and rows, with
 * each inner row list filling cells left to right in column order. Editing, adding and deleting
 * are off and row headers are hidden.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BomVmLogViewer
{
    /// <summary>
    /// 一覧表示ウィンドウ（インベントリの変更履歴など）
    /// </summary>
    public class FormTable : Form
    {
        private DataGridView dataGridView;

        public FormTable(string title, List<DataGridViewColumn> columns, List<List<object>> rows)
        {
            dataGridView = new DataGridView();
            dataGridView.Dock = DockStyle.Fill;
            // Without this, the grid shows an empty new-row line at the bottom.
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            dataGridView.Columns.AddRange(columns.ToArray());
            foreach (List<object> row in rows)
            {
                dataGridView.Rows.Add(row.ToArray());
            }

            Controls.Add(dataGridView);
            ClientSize = new System.Drawing.Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
        }
    }
}
