/*
 * Unit tests for the add-ins' shared helpers that need no server: the character diff, the message
 * channel, the presentation-mode click observer, the busy guard in view models, timeouts, input
 * validators, the AppData file layout and category ordering. Most tests build their own objects
 * and check them at once. AppDataFolderAndLocalFileNames also changes process state: it points the
 * AppData environment variable at a fresh temp folder for the length of the test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using SYRERIX.Core;
using SYRERIX.User;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SYRERIX.Tests
{
    public class CoreTests
    {
        [Fact]
        public void TextDiffGivesKeptRemovedAndAddedRunsInOrder()
        {
            // Worked case: 老师好学 against 教师好学生 gives 老 removed, 教 added, 师好学 kept and 生 added, with
            // the removal at a position listed before the addition there. Equal strings come back
            // as a single kept run.
            var diff = TextDiff.DiffCharacters("老师好学", "教师好学生");
            Assert.Equal("老|教|师好学|生", string.Join("|", diff.Select(d => d.Value)));
            Assert.Equal(new[] { true, false, false, false }, diff.Select(d => d.IsRemoved));
            Assert.Equal(new[] { false, true, false, true }, diff.Select(d => d.IsAdded));
            Assert.Equal("abc", TextDiff.DiffCharacters("abc", "abc").Single().Value);
        }

        [Fact]
        public void MessageChannelDeliversTypeAndWidth()
        {
            var channel = new MessageChannel();
            var received = new List<MessageEventArgs>();
            channel.Events += (sender, e) => received.Add(e);
            // Fire with a width passes it through as X, while the one-argument form leaves X at 0.
            channel.Fire(MessageChannel.MoveTaskPanel, 9999);
            channel.Fire("Logout");
            Assert.Equal(MessageChannel.MoveTaskPanel, received[0].Type);
            Assert.Equal(9999, received[0].X);
            Assert.Equal("Logout", received[1].Type);
            Assert.Equal(0, received[1].X);
        }

        [Fact]
        public void ObserverRaisesOnAPressInsideAShapeWhileEnabled()
        {
            var observer = new PresentationModeObserver();
            var played = new List<string>();
            observer.Events += (sender, e) => played.Add(e.Source);
            // The shape covers x 100–150 and y 100–140. (99,120) lies just left of it, while the
            // far corner (150,140) still hits, so the right and bottom edges count as inside.
            observer.AddShape(100, 100, 50, 40, "a.mp4");
            Assert.Null(observer.HitTest(99, 120));
            Assert.Equal("a.mp4", observer.HitTest(150, 140).Source);

            // Only a change from released to pressed plays. The repeated press at the same point,
            // the release, and the press at (10,10), which misses the shape, add nothing.
            observer.Poll(true, new Point(120, 120));
            observer.Poll(true, new Point(120, 120));
            observer.Poll(false, new Point(120, 120));
            observer.Poll(true, new Point(10, 10));
            Assert.Equal(new[] { "a.mp4" }, played);

            // A release comes first, so the next press is a fresh one. That press is ignored while
            // Enabled is false, and after ClearShapes a press finds no shape, which leaves one
            // play in all.
            observer.Poll(false, Point.Empty);
            observer.Enabled = false;
            observer.Poll(true, new Point(120, 120));
            observer.Enabled = true;
            observer.ClearShapes();
            observer.Poll(false, Point.Empty);
            observer.Poll(true, new Point(120, 120));
            Assert.Single(played);
        }

        /// <summary>
        /// Minimal view model that exposes RunCommand and uses IsLoading as its busy flag.
        /// </summary>
        private class Busy : BaseViewModel
        {
            public bool IsLoading { get; set; }

            public Task Run(Func<Task> action) => RunCommand(() => IsLoading, action);
        }

        [Fact]
        public async Task RunCommandSkipsWhileBusyAndResetsAfterAThrow()
        {
            var vm = new Busy();
            var gate = new TaskCompletionSource<bool>();
            int runs = 0;
            // The action stays suspended on gate, so IsLoading is seen as set and the second Run
            // returns without running its action.
            var first = vm.Run(async () => { runs++; await gate.Task; });
            Assert.True(vm.IsLoading);
            await vm.Run(async () => runs++);
            Assert.Equal(1, runs);
            gate.SetResult(true);
            await first;
            Assert.False(vm.IsLoading);

            // An exception from the action reaches the caller, and the flag is still cleared
            // afterwards.
            await Assert.ThrowsAsync<InvalidOperationException>(() => vm.Run(() => throw new InvalidOperationException()));
            Assert.False(vm.IsLoading);

            // Fetch started with IsLoading already set leaves it set, the same skip as in the busy
            // case above.
            var resources = new BaseResourcesViewModel { IsLoading = true };
            await resources.Fetch();
            Assert.True(resources.IsLoading);
        }

        [Fact]
        public async Task ASecondTimeoutLeavesTheFirstFiringOnce()
        {
            var interval = new Interval();
            int first = 0, second = 0;
            // Two timeouts on one Interval, at 100 ms and 300 ms. After 900 ms each has run
            // exactly once, so the second call neither cancels nor repeats the first.
            interval.SetTimeout(100, () => first++);
            interval.SetTimeout(300, () => second++);
            await Task.Delay(900);
            Assert.Equal(1, first);
            Assert.Equal(1, second);
        }

        [Fact]
        public void ValidatorRules()
        {
            // The second phone sample differs from the first only in its second digit, 2 instead
            // of 3, and is rejected; null gives false rather than throwing. SMS codes are exactly
            // six digits. Passwords are accepted at 3 characters and rejected at 2 and at 17.
            Assert.True("13812345678".IsPhoneNumber());
            Assert.False("12812345678".IsPhoneNumber());
            Assert.False(((string)null).IsPhoneNumber());
            Assert.True("123456".IsSMSCode());
            Assert.False("12345a".IsSMSCode());
            Assert.False("1234567".IsSMSCode());
            Assert.False(Secure("ab").IsPassword());
            Assert.True(Secure("abc").IsPassword());
            Assert.False(Secure(new string('x', 17)).IsPassword());
        }

        /// <summary>
        /// Builds a SecureString one char at a time, because IsPassword is checked on a
        /// SecureString.
        /// </summary>
        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text) secure.AppendChar(c);
            return secure;
        }

        [Fact]
        public void AppDataFolderAndLocalFileNames()
        {
            // A unique temp folder stands as AppData, so the test neither reads from nor leaves
            // files in the real profile. The folder is deleted at the end.
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("AppData", root);
            Assert.True(FileHelpers.InitalizeAppDataFolder());
            Assert.True(File.Exists(Path.Combine(root, "SYRERIX", "Assets", "video.png")));
            // Local names sit in SYRERIX\Download and are 32 uppercase hex digits plus the
            // extension. The same URL always gives the same name, and different URLs give
            // different names, non-ASCII paths included.
            var name = FileHelpers.NewLocalFileName("http://h/a.mp3", "mp3");
            Assert.Equal(Path.Combine(root, "SYRERIX", "Download"), Path.GetDirectoryName(name));
            Assert.Matches("^[0-9A-F]{32}\\.mp3$", Path.GetFileName(name));
            Assert.Equal(name, FileHelpers.NewLocalFileName("http://h/a.mp3", "mp3"));
            Assert.NotEqual(name, FileHelpers.NewLocalFileName("http://h/b.mp3", "mp3"));
            Assert.NotEqual(FileHelpers.NewLocalFileName("http://h/春.mp3", "mp3"), FileHelpers.NewLocalFileName("http://h/夏.mp3", "mp3"));
            Directory.Delete(root, true);
        }

        [Fact]
        public void CategoriesSortInTheirFixedOrderWithTheirLabels()
        {
            // The input is out of order. Ordering by Index must give Case, Img, Music,
            // ExtraResource, CommentResource, each with its Chinese label, and a type without a
            // label reads "Unknown".
            var types = new[] { ResourceType.CommentResource, ResourceType.ExtraResource, ResourceType.Case, ResourceType.Img, ResourceType.Music };
            var sorted = types.Select(t => new Category { Type = t }).OrderBy(c => c.Index).ToList();
            Assert.Equal(new[] { ResourceType.Case, ResourceType.Img, ResourceType.Music, ResourceType.ExtraResource, ResourceType.CommentResource }, sorted.Select(c => c.Type).ToArray());
            Assert.Equal(new[] { "案例", "图片", "音乐伴奏", "讲师资源", "评论" }, sorted.Select(c => c.TypeString));
            Assert.Equal("Unknown", Category.ResourceTypeToReadableString(ResourceType.WordModules));
        }
    }
}
