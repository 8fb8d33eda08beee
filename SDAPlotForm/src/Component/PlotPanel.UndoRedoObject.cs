/*
 * Rebuilds the panel's per-chart drawing panels when charts are added to or removed from the
 * figure. It also defines the fixed-size record that the undo/redo manager keeps for zoom and move
 * actions. Each rebuilt DrawPanel gets an identify number equal to its chart's position. An
 * UndoRedoObject stores that number to find its panel again, so a rebuild renumbers the panels and
 * leaves earlier records pointing at different charts; for this reason the handler clears the undo
 * history once it has started.
 */
using System;
using System.Drawing;
using EUClass;

namespace SDAPlotForm.Component
{
    public partial class PlotPanel : System.Windows.Forms.UserControl, SDAInterface.ILanguage
    {
        /// <summary>
        /// Figure的圖表集合變更時: 加入、移除圖表後重建DrawPanel並重新排列; 圖表內容的變更(ListItem)由其他事件處理
        /// </summary>
        private void figure_ChartCollectionModified(object sender, ListWithEvents<Chart>.ListModifiedEventArgs e)
        {
            // Edits inside a single chart keep the same DrawPanel instances and identify numbers,
            // so only add and remove changes need the full rebuild below.
            if (e.Modification == ListWithEvents<Chart>.ModificationType.ListItem)
            {
                return;
            }
            // This is read before the panels are disposed. If the last (active) panel had a
            // selection, the property grid is later switched to the figure, because that selected
            // object belongs to a panel about to be destroyed.
            bool bSelected = listDrawPanel.Count > 0 && listDrawPanel[listDrawPanel.Count - 1].Selected;
            // Stops mouse tracking and drops the captured panel so that no later mouse handling
            // works on a disposed DrawPanel.
            bTraceMouse = false;
            captureDrawPanel = null;
            //重建所有DrawPanel (與設定Figure時相同), 舊的復原紀錄不再適用
            foreach (DrawPanel drawPanel in listDrawPanel)
            {
                drawPanel.Dispose();
            }
            dictChart.Clear();
            listDrawPanel.Clear();
            dictIndentify.Clear();
            // Numbering restarts at 0. With three charts, the new panels get 0, 1 and 2 in
            // figure.Charts order, which are the same numbers the old panels may have used for
            // different charts.
            identify = 0;
            foreach (Chart ct in figure.Charts)
            {
                DrawPanel drawPanel = new DrawPanel(identify, this, ct);
                dictChart.Add(ct, drawPanel);
                listDrawPanel.Add(drawPanel);
                dictIndentify.Add(identify, drawPanel);
                ++identify;
                drawPanel.SelectedObjectChanged += drawPanel_SelectedObjectChanged;
            }
            // With no charts left there is nothing to lay out, but the control is still repainted
            // at the end.
            if (listDrawPanel.Count > 0)
            {
                LayoutChart();
            }
            if (undoRedoManager.IsStart)
            {
                undoRedoManager.Clear();
            }
            if (bSelected)
            {
                OnSelectedObjectChanged(new SelectedObjectChangedEventArgs(pgFigure));
            }
            Invalidate();
        }

        public partial class UndoRedoManager
        {
            /// <summary>
            /// 可復原動作的種類
            /// </summary>
            public enum UndoRedoReason
            {
                LocalZoom,
                DrawPanelMove,
                LegendMove,
                MoveLabelTitle,
                MoveLabelX,
                MoveLabelY
            }

            /// <summary>
            /// 一筆復原紀錄, 以固定長度(StructSize位元組)寫入暫存檔
            /// </summary>
            public partial struct UndoRedoObject
            {
                /// <summary>
                /// The sizes add up to 4 + 4 + 8 + 16 + 16 + 32, so StructSize is 80 bytes per
                /// record.
                /// </summary>
                static UndoRedoObject()
                {
                    //identify, reason, location(X, Y), 兩個比例, 兩個偏移量, 四個邊界值
                    StructSize = sizeof(uint) + sizeof(int) + 2 * sizeof(int) + 2 * sizeof(double) + 2 * sizeof(long) + 4 * sizeof(double);
                }

                /// <summary>
                /// 移動動作的紀錄
                /// </summary>
                public UndoRedoObject(uint _identify, UndoRedoReason _reason, Point _location)
                    : this(_identify, _reason, 1, 1, 0, 0, 0, 0, 0, 0)
                {
                    // The chained constructor first assigns every field of the struct. A move
                    // record therefore carries neutral zoom values (scales 1, offsets and bounds
                    // 0), and only its location is meaningful.
                    location = _location;
                }

                /// <summary>
                /// 縮放動作的紀錄
                /// </summary>
                public UndoRedoObject(uint _identify, UndoRedoReason _reason, double _localScaleX, double _localScaleY, long _originOffsetX, long _originOffsetY,
                    double _leftValue, double _rightValue, double _topValue, double _bottomValue)
                {
                    identify = _identify;
                    reason = _reason;
                    // Zoom records carry no location; Point.Empty is (0, 0).
                    location = Point.Empty;
                    localScaleX = _localScaleX;
                    localScaleY = _localScaleY;
                    originOffsetX = _originOffsetX;
                    originOffsetY = _originOffsetY;
                    leftValue = _leftValue;
                    rightValue = _rightValue;
                    topValue = _topValue;
                    bottomValue = _bottomValue;
                }

                public uint Idenetify { get { return identify; } }
                public UndoRedoReason Reason { get { return reason; } }
                public Point Location { get { return location; } }
                public double LocalScaleX { get { return localScaleX; } }
                public double LocalScaleY { get { return localScaleY; } }
                public long OriginOffsetX { get { return originOffsetX; } }
                public long OriginOffsetY { get { return originOffsetY; } }
                public double LeftValue { get { return leftValue; } }
                public double RightValue { get { return rightValue; } }
                public double TopValue { get { return topValue; } }
                public double BottomValue { get { return bottomValue; } }
            }
        }
    }
}
