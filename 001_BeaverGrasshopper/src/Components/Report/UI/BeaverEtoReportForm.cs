/*
 * Shows frame results in a single-select grid next to a panel that renders the selected row's
 * design-check equation as LaTeX images. Data comes in through UpdateReportFromFrameResults or
 * UpdateReportData, which refill the collection bound as the grid's DataStore. Moving or resizing
 * the form refreshes the active Grasshopper canvas. Closing it also clears the static
 * ShowPrismOverlay and ShowTable flags on Comp_BeaverReport first. Each selection change rebuilds
 * the equation panel: rows with negligible internal forces get a red notice, and SLS rows get
 * their equation split around the deflection-components caption with a matching diagram between
 * the parts. Every other row gets a single rendered image.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BeaverGrasshopper.Components.ResultsComponents;
using BeaverGrasshopper.Components.Report.UI.LatexRendering;
using BeaverGrasshopper.Components.Utilities;
using BeaverGrasshopper.Properties;
using Eto.Drawing;
using Eto.Forms;
using Grasshopper;
using Rhino.UI;

namespace BeaverGrasshopper.Components.Report.UI;

/// <summary>
/// Pop-up form for Beaver Report component that allows users to view frame results review
/// </summary>
public class BeaverEtoReportForm : Form
{
    /// <summary>
    /// Grid of report rows; its column cells read FrameResult properties by their names given as
    /// strings, so those strings must match the property names.
    /// </summary>
    private GridView<FrameResult> _gridView;
    /// <summary>
    /// The same instance lives for the whole form; UpdateReportData clears and refills it instead
    /// of replacing it, so the grid's DataStore binding stays valid.
    /// </summary>
    private ObservableCollection<FrameResult> _reportData;
    /// <summary>
    /// Right-hand pane whose Content is replaced on every selection change.
    /// </summary>
    private Scrollable _equationPanel;

    public BeaverEtoReportForm()
    {
        Title = "Beaver Report";
        ClientSize = new Size(1500, 540);
        Topmost = true; // Keep the window always on top

        // Attach event handlers for location and size changes and closed
        LocationChanged += (sender, e) =>
        {
            // The canvas is refreshed only when one is active; with none, the move has no effect.
            if (Instances.ActiveCanvas != null)
                Instances.ActiveCanvas.Refresh();
        };

        SizeChanged += (sender, e) =>
        {
            if (Instances.ActiveCanvas != null)
                Instances.ActiveCanvas.Refresh();
        };

        // Set up an event handler to set ShowPrismOverlay to false when the form is closed
        Closed += (sender, e) =>
        {
            // Both static flags are cleared before the refresh, so the canvas redraw already sees
            // them off.
            Comp_BeaverReport.ShowPrismOverlay = false;
            Comp_BeaverReport.ShowTable = false;

            if (Instances.ActiveCanvas != null)
                Instances.ActiveCanvas.Refresh();
        };

        Icon = BeaverGrasshopper.Properties.Resources.ReportFavicon.ToEto();



        // The collection is created before the grid so the DataStore and later updates share one
        // instance.
        _reportData = new ObservableCollection<FrameResult>();
        _gridView = new GridView<FrameResult> { DataStore = _reportData };
        _gridView.AllowMultipleSelection = false;      // Single row selection only
        _gridView.GridLines = GridLines.Both;          // Show both horizontal and vertical grid lines

        //-------------------------------------------  Ratio
        _gridView.Columns.Add(new GridColumn
        {
            HeaderText = "Ratio",
            HeaderTextAlignment = TextAlignment.Center,
            DataCell = new RatioBarTextCell("Ratio", barWidth: 50),
            Width = 95
        });

        //-------------------------------------------  Elem.Id
        _gridView.Columns.Add(new GridColumn
        {
            HeaderText = "Elem.Id",
            HeaderTextAlignment = TextAlignment.Center,
            DataCell = new TextBoxCell("BeamIds") { TextAlignment = TextAlignment.Center },
            AutoSize = true
        });

        //-------------------------------------------  Elem.No
        _gridView.Columns.Add(new GridColumn
        {
            HeaderText = "Elem.No",
            HeaderTextAlignment = TextAlignment.Center,
            DataCell = new TextBoxCell("ElemNo") { TextAlignment = TextAlignment.Center },
            AutoSize = true
        });

        //------------------------------------------- FailureCriteria
        _gridView.Columns.Add(new GridColumn
        {
            HeaderText = "Critical design check",
            HeaderTextAlignment = TextAlignment.Center,
            DataCell = new FailureCriteriaColorCell("FailureCriteria"),
            Width = 210
        });

        //-------------------------------------------  CriticalCombination
        _gridView.Columns.Add(new GridColumn
        {
            HeaderText = "Critical combination",
            HeaderTextAlignment = TextAlignment.Center,
            DataCell = new TextBoxCell("CriticalCombination") { TextAlignment = TextAlignment.Left },
            Width = 160
        });

        //-------------------------------------------  Description
        _gridView.Columns.Add(new GridColumn
        {
            HeaderText = "Design check description",
            HeaderTextAlignment = TextAlignment.Center,
            DataCell = new TextBoxCell("Description") { TextAlignment = TextAlignment.Left },
            AutoSize = true,
            Expand = true
        });

        //-------------------------------------------  REPORT DATA
        // Create the equation panel (initially empty)
        _equationPanel = new Scrollable
        {
            BackgroundColor = Colors.White,
            Border = BorderType.None,
            Content = new Label
            {
                Text = "No row selected.",
                TextAlignment = TextAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top
            }
        };



        // Attach a selection changed event handler to update the equation panel
        _gridView.SelectionChanged += (s, e) =>
        {
            // Typed as FrameResult through GridView<FrameResult>; it is null when no row is
            // selected.
            var selectedResult = _gridView.SelectedItem;
            if (selectedResult != null)
            {
                // A fresh layout is built on each selection and then swapped in whole, so nothing
                // from the previous row remains.
                var stackLayout = new StackLayout
                {
                    Orientation = Orientation.Vertical,
                    Padding = new Padding(12, 5, 0, 5)
                };

                // This heading comes first for every selected row, whichever branch fills the
                // rest.
                stackLayout.Items.Add(new Label
                {
                    Text = "Design Check | EN 1995 | EUROCODE 5",
                    Font = new Font("Segoe UI", 10, FontStyle.Bold),
                    TextAlignment = TextAlignment.Center,

                });

                // Condition check
                if (selectedResult.CriticalCombination.Trim() == "Negligible Internal Forces".Trim())
                {
                    // Add a placeholder (expandable space) before the label
                    stackLayout.Items.Add(new StackLayoutItem(null, expand: true));

                    // First label: Title
                    var label = new Label
                    {
                        Text = "Non-designable",
                        Font = new Font("Segoe UI", 10, FontStyle.Bold),
                        TextAlignment = TextAlignment.Center,
                        TextColor = Colors.Red
                    };

                    // Wrap the label in a panel to add internal padding
                    var labelPanel = new Panel
                    {
                        Padding = new Padding(0, 50, 0, 0), // 50 px top padding
                        Content = label
                    };
                    // The padded label sits between two expanding spacers, which share the
                    // leftover height and keep the notice away from the top edge.
                    stackLayout.Items.Add(new StackLayoutItem(labelPanel, HorizontalAlignment.Left, expand: false));

                    // Add another expandable space after the label
                    stackLayout.Items.Add(new StackLayoutItem(null, expand: true));
                }
                else
                {
                    // Any occurrence of "SLS" in FailureCriteria selects the serviceability path
                    // with its diagram.
                    bool IsSLS = selectedResult.FailureCriteria.Contains("SLS");
                    if (IsSLS)
                    {
                        var latex = selectedResult.LatexEquation;
                        // SLS special case: find the deflection components text and split the LaTeX string.
                    int index = latex.IndexOf("\\text{(EC5, figure 7.1 - Components of deflection)}");
                    // If the caption is found, the string is cut just before it, so part2 starts
                    // with the caption; for example, "A\text{(EC5, figure 7.1 - Components of
                    // deflection)}B" gives part1 "A" and part2 "\text{...}B".
                    if (index >= 0)
                    {
                        string part1 = latex.Substring(0, index);
                        string part2 = latex.Substring(index);

                        // Render both parts separately.
                        var bmp1 = LatexRenderer.RenderLatex(part1, BeaverConstants.FONT_SIZE_LATEX);
                        // Both parts are rendered before the layout is filled so the diagram can
                        // be placed between them.
                        var bmp2 = LatexRenderer.RenderLatex(part2, BeaverConstants.FONT_SIZE_LATEX);

                        // Display part1.
                        stackLayout.Items.Add(new ImageView { Image = bmp1 });

                        // Now insert the corresponding diagram between the two parts.
                        string[] shortTermCharacteristic = "governed by Short-term * Characteristic acc. to EC5 7.2".Split('*');
                        string[] longTermCharacteristicQuasiPermanent = "governed by Long-term * Characteristic/Quasi-Permanent acc. to EC5 7.2".Split('*');
                        string[] longTermQuasiPermanent = "governed by Long-term * Quasi-Permanent acc. to EC5 7.2".Split('*');
                        // Only element [1] of each split string, the text after the asterisk, is
                        // compared, with both sides trimmed; for shortTermCharacteristic that is
                        // "Characteristic acc. to EC5 7.2". If no description matches, no diagram
                        // is added and the two parts appear back to back.
                        if (selectedResult.Description.Trim() == shortTermCharacteristic[1].Trim())
                        {
                            // Retrieve the LatexFormat for the short-term characteristic deflection.
                            LatexTemplate.SLS.LatexFormat latexFormat = LatexTemplate.SLS.GetLatexFormat(BeaverCore.Results.SLSOptions.CharacteristicAccEc5);
                            // The null-conditional check skips the diagram when no format or no
                            // image comes back.
                            if (latexFormat?.Diagram != null)
                                stackLayout.Items.Add(new ImageView { Image = latexFormat.Diagram });
                        }
                        else if (selectedResult.Description.Trim() == longTermCharacteristicQuasiPermanent[1].Trim())
                        {
                            LatexTemplate.SLS.LatexFormat finFormat = LatexTemplate.SLS.GetLatexFormat(BeaverCore.Results.SLSOptions.CharacteristicQuasiPermanentAccEc5);
                            if (finFormat?.Diagram != null)
                                stackLayout.Items.Add(new ImageView { Image = finFormat.Diagram });
                        }
                        else if (selectedResult.Description.Trim() == longTermQuasiPermanent[1].Trim())
                        {
                            LatexTemplate.SLS.LatexFormat netFinFormat = LatexTemplate.SLS.GetLatexFormat(BeaverCore.Results.SLSOptions.QuasiPermanentAccEc5);
                            if (netFinFormat?.Diagram != null)
                                stackLayout.Items.Add(new ImageView { Image = netFinFormat.Diagram });
                        }

                        // Display part2.
                        stackLayout.Items.Add(new ImageView { Image = bmp2 });
                    }
                    else
                    {
                        // Fallback if the delimiter isn't found.
                        var bmp = LatexRenderer.RenderLatex(latex, BeaverConstants.FONT_SIZE_LATEX);
                        // Without the caption, the whole SLS equation renders as one image with no
                        // diagram.
                        stackLayout.Items.Add(new ImageView { Image = bmp });
                    }


                }
                else
                    {
                        // Generate LaTeX rendering
                        var latex = selectedResult.LatexEquation;
                        // Non-SLS rows render their full LatexEquation as one image at the shared
                        // LaTeX font size.
                        var bmp = LatexRenderer.RenderLatex(latex, BeaverConstants.FONT_SIZE_LATEX);

                        var imageView = new ImageView { Image = bmp };
                        stackLayout.Items.Add(imageView);
                    }
                }

                // Swapping Content drops the previous row's layout.
                _equationPanel.Content = stackLayout;
            }
            else
            {
                // Clearing the selection restores the same placeholder text the panel starts with.
                _equationPanel.Content = new Label
                {
                    Text = "No row selected.",
                    TextAlignment = TextAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Top
                };
            }
        };

        // Create the splitter with the grid in Panel1 and the equation panel in Panel2
        var splitter = new Splitter
        {
            Orientation = Orientation.Horizontal,
            Panel1 = _gridView,
            Panel2 = _equationPanel,
            Position = 1056, // Default splitter position
            FixedPanel = SplitterFixedPanel.None
        };

        // Embed a padding-wrapped Content
        Content = new Panel
        {
            Padding = 10,
            Content = splitter
        };



    }

    /// <summary>
    /// Copies item by item into the bound collection, so the grid gets the collection's change
    /// notifications instead of a new DataStore.
    /// </summary>
    public void UpdateReportData(ObservableCollection<FrameResult> newData)
    {
        _reportData.Clear();
        foreach (var item in newData)
            _reportData.Add(item);
    }

    /// <summary>
    /// Helper method to regenerate report and update the UI
    /// </summary>
    public void UpdateReportFromFrameResults(List<FrameResult> frameResults, bool skipHeader = false)
    {
        // Goes through the generator, so a null list empties the grid instead of throwing.
        var report = FrameResultReportGenerator.GenerateReport(frameResults, skipHeader);
        UpdateReportData(report);
    }

}
