/*
 * Extension methods on Api that turn raw response bodies into Result<T> objects. Most follow one
 * pattern: they hand the whole body to Json.NET's DeserializeObject for the matching payload type
 * and, if that throws, return a failure result whose message is the exception text.
 * TranslateResourceList instead parses the tree by hand and can skip tags.
 * TranslateBindPhoneResponse builds its result without reading the body.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYRERIX.User.Models;

namespace SYRERIX.User.Transforms
{
    /// <summary>
    /// Api Helper
    /// </summary>
    public static class TransformHelper
    {
        /// <summary>
        /// Translate rewrite response
        /// </summary>
		public static Result<SimpleContentObject> TranslateRewriteResponse(this Api api, string body)
		{
			try
			{
				// No status check happens here: a body that deserializes cleanly is returned
				// whatever its code, so callers must inspect Code themselves.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<SimpleContentObject>>(body);
			}
			// error
			catch (Exception ex)
			{
				// Malformed JSON or an unconvertible value lands here; Data stays at its default
				// and Message carries the exception text.
				return new Result<SimpleContentObject>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate change password response
        /// </summary>
		public static Result<SimpleIdObject> TranslateChangePasswordResponse(this Api api, string body)
		{
			try
			{
				// Same pattern as above, with an id-only payload.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<SimpleIdObject>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<SimpleIdObject>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate NullData Response
        /// </summary>
		public static Result<NullData> TranslateNullDataResponse(this Api api, string body)
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<NullData>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<NullData>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate favorites response
        /// </summary>
		public static Result<ResourceCategoryList> TranslateFavoritesResponse(this Api api, string body)
		{
			try
			{
				// The favorites payload arrives as a collects array of material_type and num
				// pairs.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<ResourceCategoryList>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<ResourceCategoryList>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate ResourceList
        /// </summary>
		public static Result<ResourceList> TranslateResourceList(this Api api, string body, bool includeTags = true)
		{
			// Created before the try, so the catch can overwrite Code and Message on the same
			// object it returns.
			var result = new Result<ResourceList>();

			try
			{
				// Parse throws on malformed JSON, and casting a missing code to int throws too;
				// both fall to the catch.
				var jobject = JObject.Parse(body);

				// get code, msg
				var code = (result.Code = (int)jobject["code"]);
				result.Message = (string)jobject["msg"];

				// if successful
				if (code == (int)StatusCode.OK)
				{
					// A missing data.resources yields a null JArray, so resources.Count below
					// throws and the whole call fails.
					var resources = (JArray)jobject.SelectToken("data.resources");
					var total = (int)jobject.SelectToken("data.total");

                    var data = new ResourceList()
                    {
						Resources = new Resource[resources.Count],
						TotalPage = total
                    };

					// The tag and resource lambdas share this counter, which is why it is reset to
					// 0 before the resources pass.
					int index = 0;

                    // With includeTags false, data.tags is never read and Tags stays null, so
                    // callers passing false must not index into it.
                    if (includeTags)
                    {
						// parse tags
						var tags = (JArray)jobject.SelectToken("data.tags");

                        data.Tags = new Tag[tags.Count];

						tags.ToList().ForEach((JToken item) =>
						{
							data.Tags[index++] = new Tag()
							{
								Id = (int)item["tag_id"],
								Name = (string)item["title"]
							};
						});
                    }

					// parse resources
					index = 0;
					resources.ToList().ForEach((JToken item) =>
					{
						// Unlike ResourcesList.Translate, this mapping allows missing res_id,
						// is_collect and is_remark keys. For example, an item {"id":5,"title":"a"}
						// yields ResId 0, IsCollect false and IsRemark false.
						data.Resources[index++] = new Resource()
						{
							Id = (int)item["id"],
							ResId = item["res_id"] == null ? 0 : (int)item["res_id"],
							Title = (string)item["title"],
							FileTitle = (string)item["file_title"],
							FileSuffix = (string)item["file_suffix"],
							FileUrl = (string)item["file_url"],
							FileCover = (string)item["file_cover"],
							Content = (string)item["content"],
							IsCollect = item["is_collect"] != null && (bool)item["is_collect"],
							IsRemark = item["is_remark"] != null && (bool)item["is_remark"],
							Type = (string)item["material_type"],
							RemarkContent = (string)item["remark_content"]
						};
					});

					// save
					result.Data = data;
				}
			}
			catch (Exception ex)
			{
				// On any failure Data stays null, the code is 0 and the message is replaced by the
				// exception text.
				result.Code = (int)StatusCode.Failure;
				result.Message = ex.Message;
			}

			return result;
		}

        /// <summary>
        /// Translate GetRewriteGoodsResponse
        /// </summary>
		public static Result<RewriteGoods> TranslateRewriteGoodsResponse(this Api api, string body)
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<RewriteGoods>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<RewriteGoods>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}
		/// <summary>
		/// Builds its result from constants alone: body is never parsed, so the outcome does not
		/// depend on the server reply.
		/// </summary>
		public static Result<NullData> TranslateBindPhoneResponse(this Api api, String body)
		{
			return new Result<NullData>()
			{
                code = (int)StatusCode.OK,
                Message = "OK",
				
			};
		}
		/// <summary>
		/// Deserializes the payment reply; on success Data holds out_trade_no and wx_code_url.
		/// </summary>
		public static Result<WechatPayObject> TranslateWechatPayResponse(this Api api, string body)
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<WechatPayObject>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<WechatPayObject>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate internal response
        /// </summary>
		public static Result<T> TranslateInternalResponse<T>(this Api api, string body)
		{
			try
			{
				// The generic form of the same pattern: T picks the payload type, and a data shape
				// Json.NET cannot convert to T throws and is reported by the catch.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<T>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<T>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate Order Status Response
        /// </summary>
		public static Result<StatusObject> TranslateOrderStatusResponse(this Api api, string body)
		{
			try
			{
				// The status integer comes back unchanged for the caller to interpret.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<StatusObject>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<StatusObject>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

        /// <summary>
        /// Translate place order response
        /// </summary>
		public static Result<SimpleNoObject> TranslatePlaceOrderResponse(this Api api, string body)
		{
			try
			{
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<SimpleNoObject>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<SimpleNoObject>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

		/// <summary>
		/// Translate collect response
		/// </summary>
		public static Result<SimpleIdObject> TranslateCollectResponse(this Api api, string body)
		{
			try
			{
				// Collect replies reuse SimpleIdObject, the same payload type as password change.
				return Newtonsoft.Json.JsonConvert.DeserializeObject<Result<SimpleIdObject>>(body);
			}
			// error
			catch (Exception ex)
			{
				return new Result<SimpleIdObject>() { Code = (int)StatusCode.Failure, Message = ex.Message };
			}
		}

	}
}
