/*
 * Tests two things. First, that the coachmark analytics, resolved from the real composition root,
 * turn tour starts, completions and exits into the expected event strings. Second, that the
 * coachmark constants point sample files at the install folder and their clones at an onboarding
 * folder under the local application data folder. The analytics tests compare their event text
 * with the Events list of a tracker host that is registered into the container in place of the
 * controller.
 */
using System;
using System.IO;
using Example.Host;
using ObsaDex.DependencyInjection;
using SnagitCommonDotNet.IUE;
using SnagitCommonDotNet.IUE.Interfaces;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using Xunit;

namespace SnagitCommonDotNet.Tests
{
    public class TourUpdaterTests
    {
        /// <summary>
        /// Builds the full registration and then registers a tracker host instance for
        /// ITrackerbirdController. The analytics resolved afterwards should write into that host,
        /// so its Events list holds exactly what the calls produced, in order.
        /// </summary>
        private static (ICoachmarkAnalytics, TrackerbirdControllerHost) Analytics()
        {
            var container = new DependencyContainer();
            CompositionRoot.Register(container);
            var tracker = new TrackerbirdControllerHost();
            container.RegisterInstance<ITrackerbirdController>(tracker);
            return (container.Resolve<ICoachmarkAnalytics>(), tracker);
        }

        [Fact]
        public void Analytics_StartAndCompletion_NameWhereTheTourCameFrom()
        {
            var (analytics, tracker) = Analytics();

            // Each call maps its tour, its origin and an optional process to one event name. When
            // no process is given, as in the next call, the expected name says "FromEditor". The
            // discovery-hub start names no process, although Capture is passed.
            analytics.TrackWorkflowStarted(OnboardingEnum.QuickVideo, WorkflowStartedFrom.WelcomeWindow, SnagitProcess.Capture);
            analytics.TrackWorkflowStarted(OnboardingEnum.None, WorkflowStartedFrom.WelcomeWindow);
            analytics.TrackWorkflowStarted(OnboardingEnum.VisualDocs, WorkflowStartedFrom.DiscoveryHub, SnagitProcess.Capture);
            analytics.TrackWorkflowCompleted(OnboardingEnum.EnhancedScreenshots, WorkflowStartedFrom.WelcomeWindow);
            // The same tour completed from another process gets the plain event name, with no
            // origin suffix.
            analytics.TrackWorkflowCompleted(OnboardingEnum.EnhancedScreenshots, WorkflowStartedFrom.StartedFromOtherProcess);

            Assert.Equal(new[]
            {
                "Onboarding/OnboardingStartedTourQVFromCapture",
                "Onboarding/OnboardingStartedTourOverviewFromEditor",
                "Onboarding/OnboardingStartVDDiscovery",
                "Onboarding/OnboardingCompletedTourESFromTake2",
                "Onboarding/OnboardingCompletedTourES",
            }, tracker.Events);
            // The overview has no discovery start and is never completed.
            Assert.Throws<ArgumentOutOfRangeException>(() => analytics.TrackWorkflowStarted(OnboardingEnum.None, WorkflowStartedFrom.DiscoveryHub));
            Assert.Throws<ArgumentOutOfRangeException>(() => analytics.TrackWorkflowCompleted(OnboardingEnum.None, WorkflowStartedFrom.WelcomeWindow));
        }

        [Fact]
        public void Analytics_ExitIsTrackedOnlyInTheEditorForAnOpenTour_StepCountedFromCapture()
        {
            var (analytics, tracker) = Analytics();

            // Of these five calls, the expected list holds only two events: one for Quick Video
            // and one for Visual Docs. The other three calls record nothing. Every call passes
            // step 2, yet the Capture-started event reports step 3 while the Editor-started one
            // reports 2.
            analytics.TrackCustomEventExitedTour(OnboardingEnum.QuickVideo, 2, false, SnagitProcess.Capture, false, false);
            analytics.TrackCustomEventExitedTour(OnboardingEnum.QuickVideo, 2, true, SnagitProcess.Editor, false, false);
            analytics.TrackCustomEventExitedTour(OnboardingEnum.None, 2, false, SnagitProcess.Editor, false, false);
            analytics.TrackCustomEventExitedTour(OnboardingEnum.QuickVideo, 2, false, SnagitProcess.Editor, true, false);
            analytics.TrackCustomEventExitedTour(OnboardingEnum.VisualDocs, 2, false, SnagitProcess.Editor, false, true, true);

            Assert.Equal(new[]
            {
                "Onboarding/OnboardingExitedTourFocus=Name of Tour: Quick Video | Step Exited: 3 | Workflow Started From: Capture",
                "Onboarding/OnboardingExitedTour=Name of Tour: Visual Docs | Step Exited: 2 | Workflow Started From: Editor",
            }, tracker.Events);
        }

        [Fact]
        public void SampleFiles_AreClonedFromTheInstallFolderIntoTheVersionsOnboardingFolderWithTheirExtension()
        {
            // The user settings path is changed below, so the saved copy is held in a using and
            // disposed when the test ends.
            using var saved = new SavedSettings(StringItem.UserSettingsPath);
            var container = new DependencyContainer();
            CompositionRoot.Register(container);
            container.Resolve<IRegistryConfig>().SetValue(StringItem.UserSettingsPath, "");
            var constants = container.Resolve<ICoachMarkConstants>();
            // The clone's directory serves as the onboarding folder that the other clone paths are
            // checked against.
            var onboarding = Path.GetDirectoryName(constants.GetSpecialQuickVideoCaseExampleVideoClonePath());
            Assert.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ObsaDex"), onboarding);
            Assert.EndsWith(Path.Combine("24", "Onboarding"), onboarding);
            // Installed samples live in a subfolder named after the current UI culture, for
            // example BaseDirectory plus "en-US".
            var installed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);

            Assert.Equal(Path.Combine(installed, "ScreenshotExample.snagx"), constants.GetSpecialEnhancedScreenshotsExampleImagePath());
            Assert.StartsWith(Path.Combine(installed, "HTML_Content"), constants.GetSpecialQuickVideoCaseExampleVideoPath());

            // The editor opens the clone by its file name, so the clone keeps its sample's extension.
            var screenshotClone = constants.GetSpecialEnhancedScreenshotsCloneImagePath();
            var videoClone = constants.GetSpecialQuickVideoCaseExampleVideoClonePath();
            // Both clones must land in the same onboarding folder found above.
            Assert.Equal(onboarding, Path.GetDirectoryName(screenshotClone));
            Assert.Equal(Path.GetExtension(constants.GetSpecialEnhancedScreenshotsExampleImagePath()), Path.GetExtension(screenshotClone));
            // The video clone is checked by extension only, because its sample path is only known
            // to start with HTML_Content.
            Assert.Equal(Path.GetExtension(constants.GetSpecialQuickVideoCaseExampleVideoPath()), Path.GetExtension(videoClone));
        }
    }
}
