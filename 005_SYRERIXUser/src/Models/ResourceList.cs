/*
 * Plain containers for a page of resources and its tags. The resource-list translators fill them
 * by hand from JSON, not through the deserializer. ResourceList uses public fields rather than
 * properties. ResourcesList.Translate leaves Resource.Type unset, while TranslateResourceList
 * reads it from material_type.
 */
using System;

namespace SYRERIX.User.Models
{
    public class Tag
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class Resource
    {
        public int Id { get; set; }
        public int ResId { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public string FileTitle { get; set; }
        public string FileSuffix { get; set; }
        public string FileUrl { get; set; }
        public string FileCover { get; set; }
        public string Content { get; set; }
        public bool IsCollect { get; set; }
        public bool IsRemark { get; set; }
        public string RemarkContent { get; set; }
    }

    public class ResourceList
    {
        public Tag[] Tags;
        public Resource[] Resources;
        public int TotalPage;
        public int TotalCount;
    }
}
