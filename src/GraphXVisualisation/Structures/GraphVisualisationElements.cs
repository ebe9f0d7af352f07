/*
 * GraphX and QuikGraph types for drawing the dependency graph. Vertices are systems or services
 * with an icon, and edges carry bindable text and a colour. The area, graph and logic-core
 * subclasses close the generic GraphX and QuikGraph bases over the same vertex and edge types so
 * they can be used together.
 */
using GraphX.Common.Models;
using GraphX.Controls;
using GraphX.Logic.Models;
using QuikGraph;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GraphOfSystemDependencies.GraphXVisualisation.Structures
{
    internal class SoftwareDataEdge: EdgeBase<SoftwareDataVertex>, INotifyPropertyChanged
    {
        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                // Raises the notification so that bound edge labels pick up the new text.
                OnPropertyChanged("Text");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Use custom brush for edge
        /// </summary>
        public Brush Brush { get; set; }

        /// <summary>
        /// Critical links are drawn red and all others green. The weight is passed to EdgeBase and
        /// defaults to 1.
        /// </summary>
        public SoftwareDataEdge(SoftwareDataVertex source, SoftwareDataVertex target, bool isCritical = false, double weight = 1) : base(source, target, weight)
        {
            if (isCritical)
            {
                Brush = Brushes.Red;
            }
            else
            {
                Brush = Brushes.Green;
            }
        }
    }

    /// <summary>
    /// Тип вершины графа: информационная система (есть RIS ID) или сервис
    /// </summary>
    internal enum SoftwareType { System, Service }

    internal class SoftwareDataVertex : VertexBase
    {
        public string Name { get; set; }
        public SoftwareType Type { get; set; }
        public int? RisId { get; set; }
        public Label Icon { get; set; }

        public SoftwareDataVertex(string name, int? risId = null)
        {
            // A null or empty name is replaced by a placeholder name.
            this.Name = string.IsNullOrEmpty(name) ? "Неизвестная система" : name;
            this.RisId = risId;
            Icon = new Label();

            // Every vertex loads its own ResourceDictionary from a relative URI to read the icon.
            ResourceDictionary resource = new ResourceDictionary();
            resource.Source = new Uri("GraphXVisualisation/Templates/Icons.xaml", UriKind.Relative);

            // A present RisId makes the vertex a system with a computer icon; without one it is a
            // service with a gears icon.
            if (risId.HasValue)
            {
                this.Type = SoftwareType.System;
                Icon.Content = resource["ComputerWithGear_Icon"];
            }
            else
            {
                this.Type = SoftwareType.Service;
                Icon.Content = resource["Gears_Icon"];
            }
        }

        /// <summary>
        /// Returns Name, so the vertex shows as its name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }

    internal class SoftwareDependeciesGraphArea : GraphArea<SoftwareDataVertex, SoftwareDataEdge, BidirectionalGraph<SoftwareDataVertex, SoftwareDataEdge>>
    {
        public SoftwareDependeciesGraphArea()
        {

        }
    }

    internal class SoftwareDependenciesGraph : BidirectionalGraph<SoftwareDataVertex, SoftwareDataEdge>
    {
        public SoftwareDependenciesGraph()
        {
            
        }
    }

    internal class SoftwareDependenciesLogicCore : GXLogicCore<SoftwareDataVertex, SoftwareDataEdge, BidirectionalGraph<SoftwareDataVertex, SoftwareDataEdge>>
    {
        public SoftwareDependenciesLogicCore()
        {
            
        }
    }
}
