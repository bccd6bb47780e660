/*
 * Shows the tag repository's tags as view models and sends edits back to the repository. Tags
 * wraps the repository's tag collection in an ObservableViewModelCollection, passing
 * ViewModelFactory to turn each TagDefinition into a view model. Each view model gets update and
 * delete callbacks that go straight to the repository, and NewTagCommand inserts a tag with a
 * default name. Use counts arrive later and are written on the UI task scheduler.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DALRIZO.DataStudio.Data;
using DALRIZO.DataStudio.Data.Project.Model;
using DALRIZO.DataStudio.Infrastructure;
using DALRIZO.DataStudio.Utilities.Classes;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace DALRIZO.DataStudio.Ribbon.ViewModels
{
    public class TagConfiguratiornViewModel : NotificationObject
    {
        public TagConfiguratiornViewModel(ITagRepository tagRepository, IApplicationResources applicationResources)
        {
            m_TagRepository = tagRepository;
            m_ApplicationResources = applicationResources;

            NewTagCommand = new DelegateCommand(NewTag);

            Tags = new ObservableViewModelCollection<TagDefinitionViewModel, TagDefinition>(
                m_TagRepository.Tags,
                ViewModelFactory);
        }

        public ObservableCollection<TagDefinitionViewModel> Tags { get; private set; }

        public ICommand NewTagCommand { get; private set; }

        private TagDefinitionViewModel ViewModelFactory(TagDefinition tagDefinition)
        {
            var viewModel = new TagDefinitionViewModel(
                tagDefinition,
                UpdateTag,
                DeleteTag);

            // The view model is returned at once and UseCount is set later on the UI scheduler,
            // and only if the lookup completes successfully, so a failed or cancelled lookup
            // leaves it unchanged. UiTaskScheduler must be assigned before the first tag is built,
            // as ContinueWith rejects a null scheduler.
            m_TagRepository
                .GetUseCount(tagDefinition)
                .ContinueWith(t => viewModel.UseCount = t.Result, CancellationToken.None, 
                               TaskContinuationOptions.OnlyOnRanToCompletion, m_ApplicationResources.UiTaskScheduler);

            return viewModel;
        }

        private void DeleteTag(TagDefinition tag)
        {
            m_TagRepository.DeleteTag(tag);
        }

        private void UpdateTag(TagDefinition tag)
        {
            m_TagRepository.UpdateTag(tag);
        }

        private void NewTag()
        {
            // Only the name is set here, and no view model is added by this method; Tags changes
            // only if the repository's collection does.
            m_TagRepository.InsertTag(
                new TagDefinition
                {
                    TagName = "new tag",
                });
        }

        private readonly ITagRepository m_TagRepository;
        private readonly IApplicationResources m_ApplicationResources;
    }
}
