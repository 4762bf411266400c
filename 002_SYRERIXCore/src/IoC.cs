/*
 * Static service locator over one Ninject kernel. Setup binds the logger, the file stream and the
 * view models as constants, so each resolution returns the same shared instance. Setup must run
 * before interfaces such as ILogFactory or IFileStream are resolved. The PPT artist and the named
 * ribbon controllers are registered separately through the Register methods.
 */
using Ninject;
using System;
using System.Windows;
using SYRERIX.User;

namespace SYRERIX.Core
{
    public static class IoC
    {
        /// <summary>
        /// Created once at type initialization and never replaced.
        /// </summary>
        public static IKernel Kernel { get; } = new StandardKernel();

        /// <summary>
        /// Each access resolves from the kernel again instead of caching the instance.
        /// </summary>
        public static PresentationModeObserver SlideShowObserver
        { get { return Kernel.Get<PresentationModeObserver>(); } }

        public static MessageChannel Messenger
        { get { return Kernel.Get<MessageChannel>(); } }

        public static ILogFactory Logger
        { get { return Kernel.Get<ILogFactory>(); } }

        public static IFileStream File
        { get { return Kernel.Get<IFileStream>(); } }

        

        public static void Setup()
        {
            // The error hook below resolves Logger only when a message arrives, by which time this
            // binding exists.
            Kernel.Bind<ILogFactory>().ToConstant(new BaseLogFactory());
            Kernel.Bind<IFileStream>().ToConstant(new SYRERIX.Core.FileStream());

            // error logger
            Api.Instance.SetLogger(message => Logger.Log(message, LogFactoryLevel.Error));

            #region Picture
            // Every view model is constructed eagerly here, so their constructors run during
            // Setup.
            Kernel.Bind<PicturesViewModel>().ToConstant(new PicturesViewModel());
            #endregion

            #region Video
            Kernel.Bind<VideoViewModel>().ToConstant(new VideoViewModel());
            Kernel.Bind<VideoDetailViewModel>().ToConstant(new VideoDetailViewModel());
            #endregion

            #region Audio
            Kernel.Bind<MediaPlayerViewModel>().ToConstant(new MediaPlayerViewModel());
            #endregion

            #region SlideShow
            Kernel.Bind<PresentationModeObserver>().ToConstant(new PresentationModeObserver());
            #endregion

            #region ReWriter
            Kernel.Bind<RewriterDetailViewModel>().ToConstant(new RewriterDetailViewModel());
            Kernel.Bind<WordReWriterViewModel>().ToConstant(new WordReWriterViewModel());
            #endregion

            #region Messenger
            Kernel.Bind<MessageChannel>().ToConstant(new MessageChannel());
            #endregion

            #region Account
            Kernel.Bind<AccountViewModel>().ToConstant(new AccountViewModel());
            Kernel.Bind<AccountHomeViewModel>().ToConstant(new AccountHomeViewModel());
            Kernel.Bind<FavoritesPageViewModel>().ToConstant(new FavoritesPageViewModel());
            Kernel.Bind<FavoriteViewModel>().ToConstant(new FavoriteViewModel());
            Kernel.Bind<CategoryPageViewModel>().ToConstant(new CategoryPageViewModel());
            Kernel.Bind<FavoritesSearchViewModel>().ToConstant(new FavoritesSearchViewModel());
            Kernel.Bind<PopCommentViewModel>().ToConstant(new PopCommentViewModel());
            #endregion

            #region News
            Kernel.Bind<NewsViewModel>().ToConstant(new NewsViewModel());
            Kernel.Bind<NewsPanelViewModel>().ToConstant(new NewsPanelViewModel());
            Kernel.Bind<NewsArticleViewModel>().ToConstant(new NewsArticleViewModel());
            #endregion

            #region Premium
            Kernel.Bind<RewriteViewModel>().ToConstant(new RewriteViewModel());
            Kernel.Bind<PremiumViewModel>().ToConstant(new PremiumViewModel());
            Kernel.Bind<OrderViewModel>().ToConstant(new OrderViewModel());
            Kernel.Bind<Payment>().ToConstant(new Payment());
            #endregion

            #region WordModule
            Kernel.Bind<WordModuleViewModel>().ToConstant(new WordModuleViewModel());
            Kernel.Bind<WordProfleViewModel>().ToConstant(new WordProfleViewModel());
            Kernel.Bind<WordProfileMainPageViewModel>().ToConstant(new WordProfileMainPageViewModel());
            Kernel.Bind<ModuleDetailViewModel>().ToConstant(new ModuleDetailViewModel());
            #endregion
        }

        /// <summary>
        /// Returns null instead of throwing when resolution fails, for example when no artist is
        /// registered, so callers must check for null.
        /// </summary>
        public static IPPTArtist Artist
        {
            get
            {
                try
                {
                    return Kernel.Get<IPPTArtist>();
                }
                catch (Exception)
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Registering twice adds a second binding. Kernel.Get then finds more than one match and
        /// throws, so Artist returns null.
        /// </summary>
        public static void RegisterArtist<T>() where T : IPPTArtist, new()
        {
            Kernel.Bind<IPPTArtist>().ToConstant(new T());
        }

        public static void RegisterRibbonControllor<T>(string name) where T : IRibbonControllor, new()
        {
            // Each controller is one instance whose Name matches the binding name, so
            // GetRibbonControllor with that string finds it.
            Kernel.Bind<IRibbonControllor>().ToConstant(new T { Name = name }).Named(name);
        }

        public static IRibbonControllor GetRibbonControllor(string name)
        {
            // Kernel.Get throws when no controller is registered under the name.
            return Kernel.Get<IRibbonControllor>(name);
        }

        /// <summary>
        /// For a constant-bound type, such as AccountViewModel used by BaseAccount, this returns
        /// the shared instance made in Setup.
        /// </summary>
        public static T Get<T>()
        {
            return Kernel.Get<T>();
        }        
    }
}
