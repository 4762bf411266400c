/*
 * Resource list fixed to images: Type is overridden with a getter that always returns Img.
 */
using System;
using SYRERIX.User;
using SYRERIX.User.Models;

namespace SYRERIX.Core
{
    public class PicturesViewModel : BaseResourcesViewModel
    {
        public override ResourceType Type
        {
            get { return ResourceType.Img; }
        }
    }
}
