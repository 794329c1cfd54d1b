-- Схема базы данных обмена с ФГИС УСМТ (вторая база на том же сервере, Current.UsmtDatabaseName):
-- очередь входящих сообщений, чтение непрочитанных (dbo.Zsp_ReadMessage) и подтверждение прочтения (dbo.Zsp_ConfirmMessage).
-- Пакеты разделены строками GO.

-- Входящие сообщения. MessageType: 0 - новое информационное сообщение (I01, I02, I03), 2 - квитанция о состоянии
-- отправленного сообщения, 3 - ответ на запрос, 4 - ответ на запрос удаления; ParentId - отправленное сообщение.
CREATE TABLE [dbo].[IncomingMessage] (
    [Id] bigint IDENTITY(1,1) NOT NULL,
    [MessageId] uniqueidentifier NOT NULL,
    [ParentId] uniqueidentifier NULL,
    [EventType] nvarchar(10) NOT NULL,
    [Content] nvarchar(max) NOT NULL,
    [ReceivedOn] datetime NOT NULL DEFAULT (GETDATE()),
    [MessageType] int NOT NULL,
    [ProcessedOn] datetime NULL,
    [IsRead] bit NOT NULL DEFAULT (0),
    [ReadOn] datetime NULL,
    CONSTRAINT [PK_IncomingMessage] PRIMARY KEY ([Id])
);
GO

-- Непрочитанные сообщения в порядке поступления
CREATE PROCEDURE [dbo].[Zsp_ReadMessage]
AS
BEGIN
    SELECT [MessageId], [ParentId], [EventType], [Content], [ReceivedOn], [MessageType], [ProcessedOn]
    FROM [dbo].[IncomingMessage]
    WHERE [IsRead] = 0
    ORDER BY [Id];
END
GO

-- Отметить сообщение прочитанным
CREATE PROCEDURE [dbo].[Zsp_ConfirmMessage]
    @MessageId uniqueidentifier
AS
BEGIN
    UPDATE [dbo].[IncomingMessage] SET [IsRead] = 1, [ReadOn] = GETDATE() WHERE [MessageId] = @MessageId;
END
GO
