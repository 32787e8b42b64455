// Stand-in for Unity: UnityEngine.UI.GridLayoutGroup, children in cells of one size, row by row or column by column, with a fixed column or row count if asked.
namespace UnityEngine.UI
{
    [AddComponentMenu("Layout/Grid Layout Group", 152)]
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner
        {
            UpperLeft = 0,
            UpperRight = 1,
            LowerLeft = 2,
            LowerRight = 3
        }

        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2
        }

        private Corner startCornerValue = Corner.UpperLeft;
        private Axis startAxisValue = Axis.Horizontal;
        private Vector2 cellSizeValue = new Vector2(100f, 100f);
        private Vector2 spacingValue = Vector2.zero;
        private Constraint constraintValue = Constraint.Flexible;
        private int constraintCountValue = 2;

        public Corner startCorner
        {
            get => startCornerValue;
            set => SetProperty(ref startCornerValue, value);
        }

        public Axis startAxis
        {
            get => startAxisValue;
            set => SetProperty(ref startAxisValue, value);
        }

        public Vector2 cellSize
        {
            get => cellSizeValue;
            set => SetProperty(ref cellSizeValue, value);
        }

        public Vector2 spacing
        {
            get => spacingValue;
            set => SetProperty(ref spacingValue, value);
        }

        public Constraint constraint
        {
            get => constraintValue;
            set => SetProperty(ref constraintValue, value);
        }

        public int constraintCount
        {
            get => constraintCountValue;
            set => SetProperty(ref constraintCountValue, Mathf.Max(1, value));
        }

        private float Span(int cells, int axis) => cells <= 0 ? 0f : cells * cellSizeValue[axis] + (cells - 1) * spacingValue[axis];

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int n = rectChildren.Count;
            int minColumns, preferredColumns;
            if (constraintValue == Constraint.FixedColumnCount)
                minColumns = preferredColumns = constraintCountValue;
            else if (constraintValue == Constraint.FixedRowCount)
                minColumns = preferredColumns = Mathf.CeilToInt(n / (float)constraintCountValue - 0.001f);
            else
            {
                minColumns = 1;
                preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(n));
            }
            SetLayoutInputForAxis(padding.horizontal + Span(minColumns, 0), padding.horizontal + Span(preferredColumns, 0), -1f, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            int n = rectChildren.Count;
            int rows;
            if (constraintValue == Constraint.FixedColumnCount)
                rows = Mathf.CeilToInt(n / (float)constraintCountValue - 0.001f);
            else if (constraintValue == Constraint.FixedRowCount)
                rows = constraintCountValue;
            else
                rows = Mathf.CeilToInt(n / (float)ColumnsThatFit() - 0.001f);
            float h = padding.vertical + Span(rows, 1);
            SetLayoutInputForAxis(h, h, -1f, 1);
        }

        private int ColumnsThatFit()
        {
            float width = rectTransform.rect.size.x;
            // In this stub the width is divided by cell width plus spacing with no guard. Unity
            // counts int.MaxValue columns when that sum is zero or less, and does the same for
            // rows.
            return Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacingValue.x + 0.001f) / (cellSizeValue.x + spacingValue.x)));
        }

        private int RowsThatFit()
        {
            float height = rectTransform.rect.size.y;
            return Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacingValue.y + 0.001f) / (cellSizeValue.y + spacingValue.y)));
        }

        public override void SetLayoutHorizontal() => SetCellsAlongAxis(0);

        public override void SetLayoutVertical() => SetCellsAlongAxis(1);

        private void SetCellsAlongAxis(int axis)
        {
            int n = rectChildren.Count;
            if (n == 0)
                return;
            int columns, rows;
            if (constraintValue == Constraint.FixedColumnCount)
            {
                columns = constraintCountValue;
                rows = Mathf.CeilToInt(n / (float)columns - 0.001f);
            }
            else if (constraintValue == Constraint.FixedRowCount)
            {
                rows = constraintCountValue;
                columns = Mathf.CeilToInt(n / (float)rows - 0.001f);
            }
            else if (startAxisValue == Axis.Horizontal)
            {
                columns = ColumnsThatFit();
                // In this stub all ceil(n / columns) rows count for the start offset and the
                // corner flip. Unity caps that row count at the rows that fit the height, so a
                // short rect places and flips the rows differently.
                rows = Mathf.CeilToInt(n / (float)columns - 0.001f);
            }
            else
            {
                rows = RowsThatFit();
                columns = Mathf.CeilToInt(n / (float)rows - 0.001f);
            }
            int cornerX = (int)startCornerValue % 2;
            int cornerY = (int)startCornerValue / 2;
            float startX = GetStartOffset(0, Span(Mathf.Max(1, Mathf.Min(columns, n)), 0));
            float startY = GetStartOffset(1, Span(Mathf.Max(1, Mathf.Min(rows, n)), 1));
            for (int i = 0; i < n; i++)
            {
                int x, y;
                if (startAxisValue == Axis.Horizontal)
                {
                    x = i % columns;
                    y = i / columns;
                }
                else
                {
                    x = i / rows;
                    y = i % rows;
                }
                if (cornerX == 1)
                    x = Mathf.Min(columns, n) - 1 - x;
                if (cornerY == 1)
                    y = rows - 1 - y;
                if (axis == 0)
                    SetChildAlongAxis(rectChildren[i], 0, startX + (cellSizeValue.x + spacingValue.x) * x, cellSizeValue.x);
                else
                    SetChildAlongAxis(rectChildren[i], 1, startY + (cellSizeValue.y + spacingValue.y) * y, cellSizeValue.y);
            }
        }
    }
}
