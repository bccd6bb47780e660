/*
 * Exposes the repository's tag definitions as Tag view models and writes tag changes back to the
 * repository. Tags is built from the repository's Tags collection, wrapping each TagDefinition in
 * a Tag. UpdateTag saves one edited tag's model. TagsCollectionChanged maps add and remove
 * notifications to repository inserts and deletes, and a reset to deleting each listed old item.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities.Classes;

namespace DALRIZO.DataStudio.Model
{
    public class TagController 
    {
        readonly IProjectRepository m_ProjectRepository;
        public TagController(IProjectRepository projectRepository, IApplicationResources applicationResources)
        {
            m_ProjectRepository = projectRepository;
            // Each TagDefinition from the repository is wrapped in a new Tag view model.
            Tags = new ObservableViewModelCollection<Tag, TagDefinition>(projectRepository.Tags, d => new Tag(d));
        }

        public void UpdateTag(Tag tag)
        {
            // The repository receives the wrapped TagDefinition, not the Tag view model.
            m_ProjectRepository.UpdateTag(tag.Model);
        }

        public ObservableCollection<Tag>  Tags { get; private set; }

        public void RemoveTagFromParameterRecord(ParameterValueModel parameter, Tag tag)
        {
        }

        public void AddTagToParameterRecord(ParameterValueModel parameter, Tag tag)
        {
        }

        /// <summary>
        /// Added and removed items are cast to Tag and unwrapped to their model, while the Reset
        /// branch casts old items to TagDefinition directly. Replace and Move make no repository
        /// call.
        /// </summary>
        private void TagsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    DeleteAllTags(e.OldItems.Cast<TagDefinition>());
                    break;
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems.Cast<Tag>())
                    {
                        AddTag(item.Model);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems.Cast<Tag>())
                    {
                        RemoveTag(item.Model);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                default:
                    break;
            }
        }

        private void AddTag(TagDefinition tag)
        {
            m_ProjectRepository.InsertTag(tag);
        }


        private void RemoveTag(TagDefinition tag)
        {
            m_ProjectRepository.DeleteTag(tag);
        }

        /// <summary>
        /// Each tag goes through RemoveTag in turn, so every one becomes a separate DeleteTag call.
        /// </summary>
        private void DeleteAllTags(System.Collections.Generic.IEnumerable<TagDefinition> tags)
        {
            foreach (var item in tags)
            {
                RemoveTag(item);
            }
        }
    }
}
