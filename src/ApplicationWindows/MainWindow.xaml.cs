/*
 * Shows the dependency graph of systems and rebuilds it whenever the data or a filter changes. The
 * records come in through _dataAsset at window load and whenever the user opens a file, and the
 * two filter dialogs store their lists in _filter. Each successful change ends in DrawGraph, which
 * builds a new graph from scratch. DrawGraph skips records the filter rejects and shares one
 * name-keyed dictionary with GetVertex, so each name becomes exactly one vertex. It then hands the
 * graph to GraphArea through a new logic core. Both fields live as long as the window, so filters
 * chosen earlier still apply to a newly opened file.
 */
using GraphOfSystemDependencies.Controllers;
using GraphOfSystemDependencies.GraphXVisualisation.Structures;
using GraphOfSystemDependencies.Structures;
using GraphOfSystemDependencies.Unloads;
using System.Collections.Generic;
using System.Windows;

namespace GraphOfSystemDependencies.ApplicationWindows
{
    /// <summary>
    /// Главное окно: граф зависимостей систем и команды загрузки выгрузки и выбора фильтров
    /// </summary>
    public partial class MainWindow : Window
    {
        private DataAssetForGraph _dataAsset = new DataAssetForGraph();
        private Filter _filter = new Filter();

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// При запуске загружает выгрузку по умолчанию; если ничего не прочитано, граф пуст
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _dataAsset.Import();
            DrawGraph();
        }

        private void OpenNewFile_Button_Click(object sender, RoutedEventArgs e)
        {
            // Redraws only when a file was actually read; a cancelled dialog or a failed read
            // keeps the previous records and the graph already shown.
            if (_dataAsset.ImportFromNewFile())
                DrawGraph();
        }

        private void FilterByRisId_Button_Click(object sender, RoutedEventArgs e)
        {
            // The dialog offers the consumer RIS IDs of the current records, and a false isChanged
            // leaves the stored filter and the graph untouched.
            var (isChanged, filters) = new FilterSelectionController<int>(_filter.RisIdFilters, _dataAsset.GetAllConsumersRisIds()).ShowFiltersSelectionDialog();

            if (isChanged)
            {
                _filter.RisIdFilters = filters;
                DrawGraph();
            }
        }

        private void FilterByServiceName_Button_Click(object sender, RoutedEventArgs e)
        {
            // Wraps the current records in a MainDataAsset only to reuse its distinct name list;
            // the tests show these are provider names in first-seen order.
            var allServicesNames = new MainDataAsset() { ListOfDependencies = _dataAsset.Data }.GetAllServicesNames();
            var (isChanged, filters) = new FilterSelectionController<string>(_filter.ServiceNamesFilters, allServicesNames).ShowFiltersSelectionDialog();

            if (isChanged)
            {
                _filter.ServiceNamesFilters = filters;
                DrawGraph();
            }
        }

        /// <summary>
        /// Строит граф из взаимодействий, прошедших фильтры: вершина на каждое название, ребро от потребителя к поставщику
        /// </summary>
        private void DrawGraph()
        {
            var graph = new SoftwareDependenciesGraph();
            // Keyed by name alone, so two records with the same name but different RIS IDs share
            // the vertex created first.
            var vertices = new Dictionary<string, SoftwareDataVertex>();

            foreach (var dependence in _dataAsset.Data)
            {
                if (!_filter.IsPassed(dependence))
                    continue;

                var consumer = GetVertex(graph, vertices, dependence.ConsumerName, dependence.ConsumerRisId);
                var provider = GetVertex(graph, vertices, dependence.ProviderName, dependence.ProviderRisId);

                // Adds one edge per passing record, so repeated consumer and provider pairs give
                // parallel edges; UsedTechnology is null for rows in the older header layout.
                graph.AddEdge(new SoftwareDataEdge(consumer, provider, dependence.IsCriticalLink) { Text = dependence.UsedTechnology });
            }

            GraphArea.LogicCore = new SoftwareDependenciesLogicCore() { Graph = graph };
            GraphArea.GenerateGraph();
        }

        /// <summary>
        /// Возвращает вершину с данным названием, создавая её при первом упоминании; RIS ID 0 означает сервис без ID
        /// </summary>
        private SoftwareDataVertex GetVertex(SoftwareDependenciesGraph graph, Dictionary<string, SoftwareDataVertex> vertices, string name, int risId)
        {
            // The RIS ID is taken only on first sight: a name first met as a provider with no ID
            // stays without one even if a later row gives it an ID.
            if (!vertices.TryGetValue(name, out var vertex))
            {
                vertex = new SoftwareDataVertex(name, risId > 0 ? risId : (int?)null);
                vertices.Add(name, vertex);
                graph.AddVertex(vertex);
            }

            return vertex;
        }
    }
}
