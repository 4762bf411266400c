/*
 * Converts a resource-list JSON reply into Result<ResourceList> by walking the parsed tree by
 * hand. Code and msg are copied first. Only when the code equals StatusCode.OK are data.tags,
 * data.total and data.resources read, and every tag and resource field is required. A missing
 * array, a missing numeric or boolean field, or a bad value throws, and the catch turns that into
 * a failure result.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYRERIX.User.Models;

namespace SYRERIX.User.Transforms
{
	public class ResourcesList : Transform<ResourceList, ResourcesList>
	{
		public override Result<ResourceList> Translate(string json)
		{
			var result = new Result<ResourceList>();

			try
			{
				var jobject = JObject.Parse(json);

				// get code, msg
				var code = (result.Code = (int)jobject["code"]);
				result.Message = (string)jobject["msg"];

				// if successful
				if (code == (int)StatusCode.OK)
				{
					var tags = (JArray)jobject.SelectToken("data.tags");
					var total = (int)jobject.SelectToken("data.total");
					var resources = (JArray)jobject.SelectToken("data.resources");

					var data = new ResourceList()
					{
						Tags = new Tag[tags.Count],
						TotalPage = total,
						Resources = new Resource[resources.Count]
					};

					// Both lambdas capture this one counter to fill the arrays in order, so it
					// must go back to 0 before the resources pass.
					int index = 0;
					// parse tags
					tags.ToList().ForEach((JToken item) =>
					{
						data.Tags[index++] = new Tag()
						{
							Id = (int)item["tag_id"],
							Name = (string)item["title"]
						};
					});

					// parse resources
					index = 0;
					resources.ToList().ForEach((JToken item) =>
					{
						// A missing id, res_id, is_collect or is_remark throws, because those
						// casts target non-nullable types; a missing string field just becomes
						// null.
						data.Resources[index++] = new Resource()
						{
							Id = (int)item["id"],
							ResId = (int)item["res_id"],
							Title = (string)item["title"],
							FileTitle = (string)item["file_title"],
							FileSuffix = (string)item["file_suffix"],
							FileUrl = (string)item["file_url"],
							FileCover = (string)item["file_cover"],
							Content = (string)item["content"],
							IsCollect = (bool)item["is_collect"],
							IsRemark = (bool)item["is_remark"],
							RemarkContent = (string)item["remark_content"]
						};
					});

					// save
					result.Data = data;
				}
			}
			catch (Exception ex)
			{
				// Data stays null on failure, and the code says so even when the server's was 1.
				result.Code = (int)StatusCode.Failure;
				result.Message = ex.Message;
			}

			return result;
		}
	}
}
