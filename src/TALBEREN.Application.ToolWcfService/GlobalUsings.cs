// 服务代码以 WisdomStoreWcfService.Xxx 引用 TALBEREN.Application.ToolEntity.WisdomStoreWcfService 下的模型
global using WisdomStoreWcfService = TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
