/*
 * A left-container shell panel that lists mine sections in a tree and lets the user move a section
 * by drag and drop. MouseMove records the press point and starts a Move drag of the selected
 * section once the pointer travels more than DragStartMinDistance on either axis. DragOver finds
 * the tree item under the pointer, draws a bottom border when the pointer is in the lower part of
 * a row, and asks DropIsAllowed, which also stores the target. Drop hands the dragged section, the
 * target and the in-row offset to the view model. The private drag fields carry state between
 * these handlers.
 */
namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;



    /// <summary>
    /// Логика взаимодействия для MineSectionPanel.xaml
    /// </summary>
    public partial class MineSectionPanel : System.Windows.Controls.UserControl, IShellPanel
    {
        public static readonly Guid IdValue = new Guid("fc47fe87-563c-4fcf-909f-9ac9e51f4096");
        public const double DragStartMinDistance = 5;
        /// <summary>
        /// Row height used to turn the pointer's Y position into an offset inside a row; the offset
        /// is right only when rendered rows are this tall.
        /// </summary>
        const double _actualHieght = 23.63;


        /// <summary>
        /// Null while no left-button press is tracked; set on the first move with the button down,
        /// cleared on release and after a drop.
        /// </summary>
        private System.Nullable<Point> _dragStartLocation;
        private TreeViewItem _previosTreeViewItem;
        private MineSectionVM _draggedSection;
        private MineSectionVM _targetSection;

        private bool _dropWasAccepted;
        /// <summary>
        /// Pointer offset inside the row from the last DragOver, passed to MoveSection on drop.
        /// </summary>
        private double _defenition;


        public MineSectionPanel()
        {
            InitializeComponent();

            PanelIsVisible = true;                 
        }


        public Guid Id => IdValue;
        public string ContainerName => "LeftPanel";
        public string ShortHeader => IoC.LanguageIsEnglish == true ? "Mine Sections" : "Участки рудника";
        public double OrderIndex => 12;
        public FrameworkElement UI => this;
        public bool PanelIsVisible { get; set; }
        public bool IsForEditModeOnly => false;


        public void Initialize()
        {
            // DataContext is set here rather than in the constructor, so bindings have no view
            // model until the shell calls Initialize.
            ViewModel = new MineSectionPanelVM();
        }


        private MineSectionPanelVM ViewModel { get { return this.DataContext as MineSectionPanelVM; } set { this.DataContext = value; } }


        public void Activate()
        {
        }




        public void Deactivate()
        {
            // Leaving the panel turns off the scene mode that shows the selected section.
            IoC.Scene.DisableDisplayMode(ShowSelectedMineSectionMode.ModeId);
        }



        private void TreeViewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When the sender is not a tree item, every section is unselected.
            if (!(sender is TreeViewItem))
            {
                ViewModel.UnselectedAll();
            }
        }




        private void TreeViewMouseMove(object sender, MouseEventArgs e)
        {
            TreeView tw = (TreeView)sender;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (_dragStartLocation == null)
                    _dragStartLocation = e.GetPosition(tw);

                // Example: press at (10,10) and move to (16,10): 6 > 5 starts the drag. Move to
                // (14,14) instead and nothing starts. DoDragDrop blocks until the drop ends or is
                // cancelled.
                if (Math.Abs(e.GetPosition(tw).X - _dragStartLocation.Value.X) > DragStartMinDistance ||
                    Math.Abs(e.GetPosition(tw).Y - _dragStartLocation.Value.Y) > DragStartMinDistance)
                {
                    _draggedSection = tw.SelectedItem as MineSectionVM;
                    if (_draggedSection != null)
                    {
                        DragDrop.DoDragDrop(tw, _draggedSection, DragDropEffects.Move);
                    }
                }
            }
            else
            {               
                // With the button up, the press point is forgotten so the next press starts fresh,
                // and any drop border is cleared.
                _dragStartLocation = null;
                if (_previosTreeViewItem != null)
                {
                    _previosTreeViewItem.BorderThickness = new Thickness(0, 0, 0, 0);
                }
            }
        }


        private void TreeViewDragOver(object sender, DragEventArgs e)
        {
            Point currentPosition = e.GetPosition(sender as System.Windows.IInputElement);

            // Drags that began without a recorded press in this panel are ignored.
            if (_dragStartLocation == null)
                return; // запрет ложных Dragover

            if (Math.Abs(currentPosition.X - _dragStartLocation.Value.X) > DragStartMinDistance ||
                Math.Abs(currentPosition.Y - _dragStartLocation.Value.Y) > DragStartMinDistance)
            {
                var newTreeViewItem = this.ClosestTreeViewItem(e.OriginalSource as System.Windows.UIElement);
                // Example: Y = 60 gives 60 % 23.63 = 12.74, below 18, so there is no border. Y =
                // 67 gives 19.74, so the item gets a 3-pixel black bottom border.
                _defenition = currentPosition.Y % _actualHieght;

                if (newTreeViewItem != null)
                {
                    // Clears the border of the item the pointer just left.
                    if (_previosTreeViewItem != newTreeViewItem && _previosTreeViewItem != null)
                    {
                        _previosTreeViewItem.BorderThickness = new Thickness(0, 0, 0, 0);
                        _previosTreeViewItem = newTreeViewItem;
                    }

                    if(_defenition >= 18)
                    {
                        newTreeViewItem.BorderBrush = Brushes.Black;
                        newTreeViewItem.BorderThickness = new Thickness(0, 0, 0, 3);
                        _previosTreeViewItem = newTreeViewItem;
                    }
                    else
                    {
                        newTreeViewItem.BorderThickness = new Thickness(0, 0, 0, 0);
                    }
                }
               
                // Keeps the item now under the pointer, or null outside any item, so later moves
                // and the drop know which border to clear.
                _previosTreeViewItem = newTreeViewItem;


                // Besides its result, DropIsAllowed sets _targetSection, which TreeViewDrop uses.
                _dropWasAccepted = DropIsAllowed(ClosestTreeViewItem(e.OriginalSource as System.Windows.UIElement));

                if (_dropWasAccepted)
                    e.Effects = DragDropEffects.Move;
                else
                    e.Effects = DragDropEffects.None;
            }
            else
                e.Effects = DragDropEffects.None;

            e.Handled = true;
        }



        /// <summary>
        /// With no dragged section the drop is refused. With no tree item under the pointer it is
        /// allowed with a null target. An item whose DataContext is not a MineSectionVM is refused.
        /// Otherwise both the hierarchy rule service and the dragged section's
        /// CanHaveTheSpecifiedParent must accept the target.
        /// </summary>
        private bool DropIsAllowed(TreeViewItem targetTreeViewItem)
        {
            if (_draggedSection == null)
                return false;

            if (targetTreeViewItem == null)
            {
                _targetSection = null;
                return true;
            }
            else
            {
                _targetSection = targetTreeViewItem.DataContext as MineSectionVM;
            }

            if (_targetSection == null)
            {
                return false;
            }
            else if (HierarchySitesRuleService.SectionMoveIsAllowed(_targetSection.MineSection, _draggedSection.MineSection) == false)
            {
                return false;
            }
                     

            return _draggedSection.MineSection != null &&
                   _draggedSection.MineSection.CanHaveTheSpecifiedParent(_targetSection.MineSection);
        }



        private void TreeViewDrop(object sender, DragEventArgs e)
        {
            // No effect and Handled are set first, so every early return still reports that
            // nothing moved.
            e.Effects = DragDropEffects.None;
            e.Handled = true;


            if (_draggedSection == null)
                return;

            if (_previosTreeViewItem != null)
            {
                _previosTreeViewItem.BorderThickness = new Thickness(0, 0, 0, 0);
            }

            if (_dropWasAccepted == false)
                return;


            // _targetSection is null when the drop landed outside any tree item.
            ViewModel.MoveSection(_draggedSection, _targetSection, _defenition);

            _dragStartLocation = null;
        }




        /// <summary>
        /// Walks up the visual tree until it reaches a TreeViewItem or the root; it returns null
        /// for null input or when no ancestor is a tree item.
        /// </summary>
        private TreeViewItem ClosestTreeViewItem(UIElement element)
        {
            var tw = element as TreeViewItem;
            while (tw == null &&
                  element != null)
            {
                element = VisualTreeHelper.GetParent(element) as System.Windows.UIElement;
                tw = element as TreeViewItem;
            }
            return tw;
        }




        private void MineSectionDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem node = sender as TreeViewItem;
            if (node == null)
                return;
            // A double click bubbles through every ancestor tree item; only the selected one opens
            // its editor, and Handled stops further handling.
            if (node.IsSelected == false)            
                return;

            MineSectionVM svm = node.DataContext as MineSectionVM;
            svm?.Edit();

            e.Handled = true;
        }


        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MineSectionVM mineSection = (sender as FrameworkElement)?.DataContext as MineSectionVM;
            if (mineSection == null)
                return;
                        
            // Pressing on a section enables the add-site button only when the hierarchy rules
            // allow adding a site under that section.
            bool isAllowed = BRASAREX.WelmeRen.Common.HierarchySitesRuleService.AddSiteIsAllowed(mineSection.MineSection);
            _btnAddSite.IsEnabled = isAllowed;
        }

    }
}
