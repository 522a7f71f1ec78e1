/*
 * Builds a large-icon list of the valid configurations. The list is a sorted copy, each item's
 * image is keyed by its display name, and the item for current starts selected. Configs without an
 * image get an item with no picture.
 */
using RDE300i_ConfigMgr.Configurations;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RDE300i_ConfigMgr
{
    /// <summary>
    /// Shows the valid configurations with their images in display order, the current one
    /// selected.
    /// </summary>
    public class SelectConfigurationDialog : Form
    {
        public SelectConfigurationDialog(RDE300i_Config current, List<RDE300i_Config> validConfigs)
        {
            // Copied so that sorting leaves the caller's list in its order. List.Sort throws if
            // RDE300i_Config has no default comparison.
            List<RDE300i_Config> configs = new List<RDE300i_Config>(validConfigs);
            configs.Sort();

            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.MultiSelect = false;
            // Keeps the current configuration highlighted while the list does not have focus.
            list.HideSelection = false;
            list.LargeImageList = new ImageList();
            list.LargeImageList.ImageSize = new Size(100, 100);
            foreach (RDE300i_Config cfg in configs)
            {
                if (cfg.ConfigImage != null)
                    list.LargeImageList.Images.Add(cfg.DisplayName, cfg.ConfigImage);
                // The image key is the display name, which ties each item to the image added just
                // above. The selection is compared with ==.
                list.Items.Add(cfg.DisplayName, cfg.DisplayName).Selected = cfg == current;
            }

            Text = "Configurations";
            ClientSize = new Size(420, 160);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(list);
        }
    }
}
