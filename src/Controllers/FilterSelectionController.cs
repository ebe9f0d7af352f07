/*
 * View model for a two-list dialog in which the user picks a subset of filter values of type T.
 * The constructor wraps each value in a ListViewItemForFilters whose double-click handler matches
 * the list it starts in. ShowFiltersSelectionDialog opens FiltersSelectionWindow with this object
 * as DataContext and wires its two move buttons. Double-clicks, both buttons and the
 * ResetFiltersLists command all go through MoveListViewItemsBetweenLists, which flips each item's
 * status and handler and then re-sorts both lists. On confirmation the selected items are mapped
 * back to T values by matching their text against the full filter list.
 */
using GraphOfSystemDependencies.ApplicationWindows;
using GraphOfSystemDependencies.CustomControls;
using GraphOfSystemDependencies.MVVM;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GraphOfSystemDependencies.Controllers
{
    public class FilterSelectionController<T> : BaseViewModel
    {
        #region properties and fields

        private RelayCommand resetFiltersLists;
        public RelayCommand ResetFiltersLists
        {
            get
            {
                // Created on first read and cached afterwards. The ToList snapshot is needed
                // because the move removes each item from SelectedListViewItems while looping over
                // the items list, and looping over that same list would throw a
                // collection-modified exception.
                return resetFiltersLists ?? (resetFiltersLists = new RelayCommand(obj =>
                {
                    MoveListViewItemsBetweenLists(SelectedListViewItems, UnselectedListViewItems, SelectedListViewItems.ToList());
                }));
            }
        }
        /// <summary>
        /// Replaced on every dialog call; the button handlers read the current ListView selections
        /// from it.
        /// </summary>
        private FiltersSelectionWindow _filtersSelectionWindow { get; set; }

        /// <summary>
        /// Holds the caller's list until a confirmed dialog replaces it with a fresh list, and is
        /// what a cancelled dialog returns.
        /// </summary>
        private List<T> _SelectedFilters = new List<T>();
        /// <summary>
        /// Every known filter value, kept in sorted order; confirmed selections are looked up in it
        /// by text.
        /// </summary>
        private List<T> _AllFilters = new List<T>();
        private List<ListViewItemForFilters> _selectedListViewItems = new List<ListViewItemForFilters>();
        private List<ListViewItemForFilters> _unselectedListViewItems = new List<ListViewItemForFilters>();
        
        public List<ListViewItemForFilters> SelectedListViewItems
        {
            get
            {
                return _selectedListViewItems;
            }
            set
            {
                _selectedListViewItems = value;
                // Removing from or adding to the list does not notify anyone.
                // SortListsOfListViewItems reassigns this property, and that setter call raises
                // the notification the bound view reacts to after a move.
                OnPropertyChanged("SelectedListViewItems");
            }
        }

        public List<ListViewItemForFilters> UnselectedListViewItems
        {
            get
            {
                return _unselectedListViewItems;
            }
            set
            {
                _unselectedListViewItems = value;
                OnPropertyChanged("UnselectedListViewItems");
            }
        }

        #endregion

        /// <summary>
        /// Инициализирует экземпляр контроллера выбора фильтров, формирует списки выбранных и невыбранных фильтров
        /// </summary>
        /// <param name="currentFilters"></param>
        /// <param name="allFilters"></param>
        public FilterSelectionController(List<T> currentFilters, List<T> allFilters)
        {
            // With no current filters, every value starts unselected. If both arguments are null,
            // both lists stay empty. Sort uses the default comparer and reorders the caller's list
            // in place, so T must be comparable once a list has two or more values.
            if (currentFilters == null)
            {
                if (allFilters == null)
                    return;

                _AllFilters = allFilters;
                _AllFilters.Sort();
                UnselectedListViewItems = CreateListOfListViewItemForFilters(_AllFilters, ListViewItemForFilters.ItemStatus.Unselected, UnselectedFilterItem_DoubleClick);
            }
            else
            {
                // получаем все текущие и добавляем их в соответствующий список
                _SelectedFilters = currentFilters;
                _SelectedFilters.Sort();
                SelectedListViewItems = CreateListOfListViewItemForFilters(_SelectedFilters, ListViewItemForFilters.ItemStatus.Selected, SelectedFilterItem_DoubleClick);

                // формируем полный список всех возможных фильтров
                _AllFilters = allFilters;
                _AllFilters.Sort();
                // Except uses default equality and drops duplicates. For example, all = {5, 1, 3,
                // 2} and current = {3, 1} gives selected {1, 3} and unselected {2, 5}.
                UnselectedListViewItems = CreateListOfListViewItemForFilters(_AllFilters.Except(_SelectedFilters).ToList(), ListViewItemForFilters.ItemStatus.Unselected, UnselectedFilterItem_DoubleClick);
            }
        }

        /// <summary>
        /// Вызывает окно, в котором располагаются элементы выбора фильтров
        /// </summary>
        public (bool, List<T>) ShowFiltersSelectionDialog()
        {
            // Each call builds a new window, so the handlers below are attached only to this
            // window's buttons.
            _filtersSelectionWindow = new FiltersSelectionWindow();

            _filtersSelectionWindow.MoveFiltersToSelected_Button.Click += MoveFiltersToSelected_Button_Click;
            _filtersSelectionWindow.MoveFiltersToUnselected_Button.Click += MoveFiltersToUnselected_Button_Click;

            _filtersSelectionWindow.DataContext = this;
            // ShowDialog blocks until the window closes and returns a nullable bool. Only true
            // counts as confirmation; false or null falls through to the else branch.
            var dialogResult = _filtersSelectionWindow.ShowDialog();

            if (dialogResult == true)
            {
               
                // The result is rebuilt from the item list in its state after the dialog, not from
                // the list that went into it.
                _SelectedFilters = ConvertListOfListViewItemsToFilters(SelectedListViewItems);
                return (true, _SelectedFilters);
            }
            else
                return (false, _SelectedFilters);
        }

        /// <summary>
        /// Конвертирует список элементов ListViewItemForFilters в список фильтров
        /// </summary>
        /// <param name="listViewItems"></param>
        /// <returns></returns>
        private List<T> ConvertListOfListViewItemsToFilters(List<ListViewItemForFilters> listViewItems)
        {
            List<T> result = new List<T>();

            // The result follows the sorted order of _AllFilters, not the order on screen. A value
            // is added once for every item whose text equals its ToString, so distinct values with
            // the same text are all returned. A selected item whose text matches no entry of
            // _AllFilters is left out.
            foreach(var t in _AllFilters)
            {
                foreach (var item in listViewItems)
                {
                    if (t.ToString() == item.Content.ToString())
                    {
                        result.Add(t);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Создает список элементов типа ListViewItemForFilters, которые могут быть добавлены в списки элементов фильтров
        /// </summary>
        /// <param name="values"></param>
        /// <param name="status"></param>
        /// <param name="doubleClickHandler"></param>
        /// <returns></returns>
        public static List<ListViewItemForFilters> CreateListOfListViewItemForFilters(List<T> values, ListViewItemForFilters.ItemStatus status, MouseButtonEventHandler doubleClickHandler)
        {
            // An empty list is returned for null or empty input, so the list properties are never
            // set to null here.
            if (values == null || values.Count <= 0)
                return new List<ListViewItemForFilters>();

            List<ListViewItemForFilters> result = new List<ListViewItemForFilters>();

            foreach (var value in values)
            {
                // Content holds the value's ToString text; later matching and sorting work on this
                // text, not on the T value.
                result.Add(new ListViewItemForFilters(status, value.ToString(), doubleClickHandler));
            }

            return result;
        }

        /// <summary>
        /// Перемещает передаваемые элементы между коллекциями (списками) типов в зависимости от их предварительного состояния
        /// </summary>
        /// <param name="source">Список, из которого перемещают элементы</param>
        /// <param name="target">Список, в который перемещают элементы</param>
        /// <param name="items">Элементы, которые нужно переместить</param>
        private void MoveListViewItemsBetweenLists(List<ListViewItemForFilters> source, List<ListViewItemForFilters> target, List<ListViewItemForFilters> items)
        {
            if (source == null || target == null || items == null)
                return;

            // An item leaving the selected list becomes Unselected, and any other item becomes
            // Selected. The double-click handler is swapped so that the next double-click moves
            // the item back the other way; removing a handler that is not attached does nothing.
            foreach (var item in items)         // тут происходит изменение статусов всех перемещаемых элементов
            {
                // Remove matches by reference and returns false without change when the item is
                // absent.
                source.Remove(item);

                if (item.Status == ListViewItemForFilters.ItemStatus.Selected)
                {
                    item.Status = ListViewItemForFilters.ItemStatus.Unselected;

                    // меняем обработчика события MouseDoubleClick для делегирования клика фильтра
                    item.MouseDoubleClick -= SelectedFilterItem_DoubleClick;
                    item.MouseDoubleClick += UnselectedFilterItem_DoubleClick;
                }
                else
                {
                    item.Status = ListViewItemForFilters.ItemStatus.Selected;

                    // меняем обработчика события MouseDoubleClick для делегирования клика фильтра
                    item.MouseDoubleClick -= UnselectedFilterItem_DoubleClick;
                    item.MouseDoubleClick += SelectedFilterItem_DoubleClick;
                }
            }

            // Items are appended only after the loop, then reordered by the sort below.
            target.AddRange(items);

            // Also replaces both list properties with new sorted lists, which raises the change
            // notifications.
            SortListsOfListViewItems();
        }

        /// <summary>
        /// Обработчик события "Двойной клик мыши" по элементу, который перемещает данный элемент в другой список
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnselectedFilterItem_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The handler is attached to the item itself, so the sender is the item that was
            // double-clicked.
            var item = sender as ListViewItemForFilters;

            MoveListViewItemsBetweenLists(UnselectedListViewItems, SelectedListViewItems, new List<ListViewItemForFilters>() { item });
        }

        /// <summary>
        /// Обработчик события "Двойной клик мыши" по элементу, который перемещает данный элемент в другой список
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SelectedFilterItem_DoubleClick(object sender, RoutedEventArgs e)
        {
            // It takes RoutedEventArgs, but it can still be attached as a MouseButtonEventHandler
            // because MouseButtonEventArgs derives from RoutedEventArgs.
            var item = sender as ListViewItemForFilters;

            MoveListViewItemsBetweenLists(SelectedListViewItems, UnselectedListViewItems, new List<ListViewItemForFilters>() { item });
        }

        /// <summary>
        /// Обработчик нажатия кнопки "Добавить в фильтр", который перемещает выбранный(е) элемент(ы) в нужный список
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveFiltersToSelected_Button_Click(object sender, RoutedEventArgs e)
        {
            List<ListViewItemForFilters> itemsToMove = new List<ListViewItemForFilters>();

            // With nothing highlighted, an error box is shown and no item moves.
            if (_filtersSelectionWindow.UnselectedFilters_ListView.SelectedItems.Count <= 0)
            {
                MessageBox.Show("Сначала выберите перемещаемые фильтры", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            foreach (var item in _filtersSelectionWindow.UnselectedFilters_ListView.SelectedItems)
            {
                // The move removes items by reference, so these must be the same objects held in
                // UnselectedListViewItems.
                itemsToMove.Add(item as ListViewItemForFilters);
            }

            MoveListViewItemsBetweenLists(UnselectedListViewItems, SelectedListViewItems, itemsToMove);
        }

        /// <summary>
        /// Mirror of the handler above; it moves the highlighted items from the selected list back
        /// to the unselected one.
        /// </summary>
        private void MoveFiltersToUnselected_Button_Click(object sender, RoutedEventArgs e)
        {
            List<ListViewItemForFilters> itemsToMove = new List<ListViewItemForFilters>();

            if (_filtersSelectionWindow.SelectedFilters_ListView.SelectedItems.Count <= 0)
            {
                MessageBox.Show("Сначала выберите перемещаемые фильтры", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            foreach (var item in _filtersSelectionWindow.SelectedFilters_ListView.SelectedItems)
            {
                itemsToMove.Add(item as ListViewItemForFilters);
            }
            MoveListViewItemsBetweenLists(SelectedListViewItems, UnselectedListViewItems, itemsToMove);
        }

        /// <summary>
        /// Сортирует оба списка для наглядности в зависимости от типа содержащихся в них данных
        /// </summary>
        private void SortListsOfListViewItems()
        {
            // Integer filters are ordered by their parsed text, so "10", "9" and "2" come out as
            // 2, 9, 10 and not in text order. For any T other than int or string, neither list is
            // reordered or reassigned.
            if(typeof(T) == typeof(int))
            {
                SelectedListViewItems = SelectedListViewItems.OrderBy(x => int.Parse(x.Content.ToString())).ToList();
                UnselectedListViewItems = UnselectedListViewItems.OrderBy(x => int.Parse(x.Content.ToString())).ToList();
            }
            else if(typeof(T) == typeof(string))
            {
                // OrderBy uses the default culture-sensitive string comparer.
                SelectedListViewItems = SelectedListViewItems.OrderBy(x => x.Content.ToString()).ToList();
                UnselectedListViewItems = UnselectedListViewItems.OrderBy(x => x.Content.ToString()).ToList();
            }
        }
    }
}
