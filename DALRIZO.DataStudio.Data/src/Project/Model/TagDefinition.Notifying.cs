/*
 * Tag definition row that raises PropertyChanged when Name, Description or Color changes. The
 * setters return early on an equal value, so assigning the same string raises no event. Id has no
 * backing field and raises no notification.
 */
using System;
using System.ComponentModel;
using DALRIZO.DataStudio.DataAccess.PetaPoco;

namespace DALRIZO.DataStudio.Data.Project.Model
{
    [ExplicitColumns]
    public class TagDefinition : INotifyPropertyChanged
    {
        #region [Member Variables]

        private string name;
        private string description;
        private string color;

        #endregion [Member Variables]

        #region [Columns]

        [Column]
        public Int64 Id { get; set; }

        /// <summary>
        /// The name of the tag.
        /// </summary>
        [Column]
        public string Name 
        {
            get { return this.name; }
            set
            {
                // Returning early on equal values avoids redundant change events.
                if (this.name == value)
                {
                    return;
                }

                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Description of the tag.
        /// </summary>
        [Column]
        public string Description 
        {
            get { return this.description; }
            set
            {
                if (this.description == value)
                {
                    return;
                }

                this.description = value;
                this.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Suggested color in the format of "#RRGGBB".
        /// </summary>
        [Column]
        public string Color 
        {
            get { return this.color; }
            set
            {
                if (this.color == value)
                {
                    return;
                }

                this.color = value;
                this.OnPropertyChanged("Color");
            }
        }

        #endregion [Columns]

        #region [INotifyPropertyChanged]

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that an unsubscribe between the check and the
            // call cannot cause a null call.
            var propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion [INotifyPropertyChanged]
    }
}
